// Stand-in for the tweening plug-in: the scripts only import DG.Tweening, so an empty type makes
// the namespace exist.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
