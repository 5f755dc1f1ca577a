/// <summary>
/// Only SituationsGame game
/// </summary>
public class SituationsGameService : EmotionsGameService
{
    /// <summary>
    /// This hides the base constant, so inherited methods that are not overridden still use 10.
    /// </summary>
    protected const int LAST_LIST_INDEX = 1;

    public SituationsGameService()
    {
        // The base constructor has already run, and it also set the emotions counter to at least
        // 1.
        _emotionsVariantsCount = 0;
        if (_GetApp().SituationsGameLevel <= 0)
        {
            _GetApp().SituationsGameLevel = 1;
        }

        // The single level is a OneInRow game with MaxError 3. It replaces the ten-entry table the
        // base constructor built.
        _levels = new System.Collections.Generic.Dictionary<int, GameLevel>()
        {
            { 1, new GameLevel(GameType.OneInRow, ArtifactType.MojZastupca, ArtifactType.SituationCartoons, -1, 3, -1) },
        };
    }

    /// <summary>
    /// The size of the single-entry table.
    /// </summary>
    public override int GetLevelCount()
    {
        return LAST_LIST_INDEX;
    }

    public override bool ShowLevelInfo()
    {
        // False keeps the level description from being shown for this game.
        return false;
    }

    public override bool IsLastLevel()
    {
        // With one level, this turns true as soon as IncLevel moves the counter from 1 to 2.
        return _GetApp().SituationsGameLevel >= LAST_LIST_INDEX + 1;
    }

    public override void ResetGame()
    {
        _GetApp().SituationsGameLevel = 1;
    }

    public override int GetCurrentLevel()
    {
        if (_GetApp().SituationsGameLevel >= LAST_LIST_INDEX + 1)
        {
            // Any finished run wraps back to level 1, the only key in the table.
            ResetGame();
        }
        return _GetApp().SituationsGameLevel;
    }

    public override GameLevel GetCurrentLevelInfo()
    {
        if (_GetApp().SituationsGameLevel >= LAST_LIST_INDEX + 1)
        {
            ResetGame();
        }
        return _levels[_GetApp().SituationsGameLevel];
    }

    public override int GetNextLevel()
    {
        return _GetApp().SituationsGameLevel + 1;
    }

    public override void IncLevel()
    {
        _GetApp().SituationsGameLevel += 1;
        // The counter change is saved at once, as in the base class.
        _GetApp().SaveConfig();
    }
}
