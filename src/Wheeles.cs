/// <summary>
/// Wheel settings entry; holds no data.
/// </summary>
public class Wheeles
{
}
