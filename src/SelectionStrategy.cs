/// <summary>
/// Base of the answer selection strategies.
/// </summary>
public abstract class SelectionStrategy
{
}
