/// <summary>
/// Truck models; each value names a prefab under Resources "Cars/" and an entry of CarInfo.
/// </summary>
public enum CarType
{
    RedPickup,
    BlueTowTruck,
    HeavyWrecker
}
