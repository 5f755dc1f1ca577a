/// <summary>
/// A panel shown only where its condition holds.
/// </summary>
public interface IConditionalPanel
{
	bool ShouldBeVisible();
}
