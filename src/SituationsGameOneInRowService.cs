/// <summary>
/// Only SituationsGameOneInRow game
/// </summary>
public class SituationsGameOneInRowService : EmotionsGameService
{
    /// <summary>
    /// This hides the base constant rather than replacing it. Inherited methods that are not
    /// overridden keep using the base value, which is why each level method, GetLevelCount too,
    /// is overridden here.
    /// </summary>
    protected const int LAST_LIST_INDEX = 2;

    /// <summary>
    /// The base constructor has already run and filled the emotion level table. This table replaces
    /// it.
    /// </summary>
    public SituationsGameOneInRowService()
    {
        _emotionsVariantsCount = 6;
        if (_GetApp().SituationsGameOneInRowLevel <= 0)
        {
            _GetApp().SituationsGameOneInRowLevel = 1;
        }

        _levels = new System.Collections.Generic.Dictionary<int, GameLevel>()
        {
            { 1, new GameLevel(GameType.OneInRow, ArtifactType.MojZastupca, ArtifactType.SituationPhotos, -1, 3, 10) },
            { 2, new GameLevel(GameType.OneInRow, ArtifactType.MojZastupca, ArtifactType.SituationCartoons, -1, 3, 10) },
        };
    }

    public override int GetLevelCount()
    {
        return LAST_LIST_INDEX;
    }

    /// <summary>
    /// Progress is kept in SituationsGameOneInRowLevel, separate from the emotions game level.
    /// </summary>
    public override bool IsLastLevel()
    {
        return _GetApp().SituationsGameOneInRowLevel >= LAST_LIST_INDEX + 1;
    }

    public override void ResetGame()
    {
        _GetApp().SituationsGameOneInRowLevel = 1;
    }

    public override int GetCurrentLevel()
    {
        if (_GetApp().SituationsGameOneInRowLevel >= LAST_LIST_INDEX + 1)
        {
            ResetGame();
        }
        return _GetApp().SituationsGameOneInRowLevel;
    }

    public override GameLevel GetCurrentLevelInfo()
    {
        if (_GetApp().SituationsGameOneInRowLevel >= LAST_LIST_INDEX + 1)
        {
            ResetGame();
        }
        return _levels[_GetApp().SituationsGameOneInRowLevel];
    }

    public override int GetNextLevel()
    {
        return _GetApp().SituationsGameOneInRowLevel + 1;
    }

    public override void IncLevel()
    {
        _GetApp().SituationsGameOneInRowLevel += 1;
        _GetApp().SaveConfig();
    }
}
