/// <summary>
/// Marks a component that hosts coroutines for others.
/// </summary>
public interface ICoroutine
{
}
