/// <summary>
/// Direction of a beam cast, local to the boat.
/// </summary>
public enum Direction
{
    Forward,
    Back,
    Left,
    Right
}
