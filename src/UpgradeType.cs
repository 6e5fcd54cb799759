/// <summary>
/// Three values numbered by order: engine is 0, brake 1, steer 2.
/// </summary>
public enum UpgradeType
{
    engine,
    brake,
    steer
}
