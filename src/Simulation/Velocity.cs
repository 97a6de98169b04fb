namespace Simulation
{
    /// <summary>
    /// Speed bands of the player boat; None is the state before the first band is entered.
    /// </summary>
    public enum Velocity
    {
        None,
        Reverse,
        Stopped,
        Slow,
        Fast,
        Top
    }
}
