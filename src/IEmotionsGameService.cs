/// <summary>
/// The levels of one emotion or situation game, as GameBehavior and the boards use them.
/// </summary>
public interface IEmotionsGameService
{
	int GetLevelCount();

	bool ShowLevelInfo();

	int GetEmotionsVariantsCount();

	bool IsLastLevel();

	void ResetGame();

	int GetCurrentLevel();

	EmotionsGameService.GameLevel GetLevelInfo(int level);

	EmotionsGameService.GameLevel GetCurrentLevelInfo();

	void IncLevel();
}
