/// <summary>
/// A list item that reacts to its button.
/// </summary>
public interface IEmotionItemClick
{
	void ItemClick();
}
