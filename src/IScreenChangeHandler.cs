/// <summary>
/// Receives UIManager's OnScreenSizeChanged broadcast.
/// </summary>
public interface IScreenChangeHandler
{
	void OnScreenSizeChanged(object message);
}
