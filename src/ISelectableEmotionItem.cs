/// <summary>
/// A card of the loto and pexeso boards, as UIEmotionsGame pairs them.
/// </summary>
public interface ISelectableEmotionItem
{
	Model.Emotion.Basic GetEmotion();

	void Select(bool select);

	bool IsSelected();

	void ShowMatch(bool match);

	bool IsShowingMatch();

	void ClearMatch();

	void FadeOut();
}
