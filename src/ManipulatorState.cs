/// <summary>
/// Three values numbered by order: Zero is 0, Up 1, Down 2.
/// </summary>
public enum ManipulatorState
{
    Zero,
    Up,
    Down
}
