/*
 * Keeps the player's progress through a fixed table of emotion game levels, with levels 1 to 5 as
 * Loto and 6 to 10 as Pexeso. The level number lives on the shared App object, resolved lazily
 * through _GetApp, so progress outlasts this service. IncLevel advances and saves it, and
 * GetCurrentLevel and GetCurrentLevelInfo wrap it back to 1 once it passes the table. Subclasses
 * replace _levels and the level counter in their own constructors, which run after this one.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmotionsGameService : IEmotionsGameService
{
    public enum GameType { Loto, Pexeso, Both, OneInRow }
    public enum ArtifactType { Zastupca, MojZastupca, Cartoons, Photos, EmotionCartoons, EmotionPhotos, SituationCartoons, SituationPhotos }
    /// <summary>
    /// One table entry: the game type and the two artifact kinds it shows. A value of -1 in the
    /// number fields marks a setting the level does not use.
    /// </summary>
    public class GameLevel
    {
             public GameType type;
        public ArtifactType artifact1Type;
        public ArtifactType artifact2Type = ArtifactType.MojZastupca;
         public int GameLevelNr = -1;
        public int Repetition = -1;
        public int MaxError = -1;
        public string Name = "";

        /// <summary>
        /// The optional parameters run GameLevelNr, MaxError, repetition. So the table's "-1, 3,
        /// -1" sets MaxError to 3, and GameLevelNr and Repetition stay at -1.
        /// </summary>
        public GameLevel(GameType type, ArtifactType artifact1Type, ArtifactType artifact2Type, int GameLevelNr = -1, int MaxError = -1, int repetition = -1, string name = "")
        {
            this.type = type;
            this.artifact1Type = artifact1Type;
            this.artifact2Type = artifact2Type;
            this.GameLevelNr = GameLevelNr;
            this.MaxError = MaxError;
            this.Repetition = repetition;
            this.Name = name;
        }
    }

    App _app;
    // number of emotions to show
    protected int _emotionsVariantsCount;
    // game levels definition
    protected Dictionary<int, GameLevel> _levels;


    protected const int LAST_LIST_INDEX = 10;

    public EmotionsGameService()
    {
        _emotionsVariantsCount = 6;
        // A stored level of zero or below becomes 1 here, so that the level-1 lookup in
        // GetCurrentLevelInfo finds an entry.
        if (_GetApp().EmotionsGameLevel <= 0)
        {
            _GetApp().EmotionsGameLevel = 1;
        }

        // Keys run 1 to LAST_LIST_INDEX with no gaps. The level-number methods index this table
        // directly, so a new level needs a new key and a larger LAST_LIST_INDEX.
        _levels = new Dictionary<int, GameLevel>()
        {
            // emotions loto
            { 1, new GameLevel(GameType.Loto, ArtifactType.MojZastupca, ArtifactType.MojZastupca, -1, 3, -1) },
            { 2, new GameLevel(GameType.Loto, ArtifactType.MojZastupca, ArtifactType.Zastupca, -1, 3, -1) },
            { 3, new GameLevel(GameType.Loto, ArtifactType.MojZastupca, ArtifactType.Photos, -1, 3, -1) },
            { 4, new GameLevel(GameType.Loto, ArtifactType.MojZastupca, ArtifactType.Cartoons, -1, 3, -1) },
            { 5, new GameLevel(GameType.Loto, ArtifactType.Photos, ArtifactType.Cartoons, -1, 3, -1) },
            // emotions pexeso
            { 6, new GameLevel(GameType.Pexeso, ArtifactType.MojZastupca, ArtifactType.MojZastupca, -1, -1, -1) },
            { 7, new GameLevel(GameType.Pexeso, ArtifactType.MojZastupca, ArtifactType.Zastupca, -1, -1, -1) },
            { 8, new GameLevel(GameType.Pexeso, ArtifactType.MojZastupca, ArtifactType.Photos, -1, -1, -1) },
            { 9, new GameLevel(GameType.Pexeso, ArtifactType.MojZastupca, ArtifactType.Cartoons, -1, -1, -1) },
            { LAST_LIST_INDEX, new GameLevel(GameType.Pexeso, ArtifactType.Photos, ArtifactType.Cartoons, -1, -1, -1) }
        };
    }

    public virtual int GetLevelCount()
    {
        return LAST_LIST_INDEX;
    }

    public virtual bool ShowLevelInfo()
    {
        return true;
    }

    public virtual int GetEmotionsVariantsCount()
    {
        // The count comes from the App's active emotions, not from _emotionsVariantsCount. It is
        // clamped to the number of Emotion.Type values. For example, 0 active emotions with an
        // 8-value enum gives 8.
        var emotionsCount = _GetApp().ActiveEmotions.Count;
        if (emotionsCount <= 0 || emotionsCount > System.Enum.GetValues(typeof(Model.Emotion.Type)).Length)
        {
            emotionsCount = System.Enum.GetValues(typeof(Model.Emotion.Type)).Length;
        }
        return emotionsCount;
    }

    public virtual bool IsLastLevel()
    {
        // This is true only after IncLevel has moved past the last entry, at level 11, and not
        // while level 10 is being played.
        return _GetApp().EmotionsGameLevel >= LAST_LIST_INDEX + 1;
    }

    public virtual void ResetGame()
    {
        _GetApp().EmotionsGameLevel = 1;
    }

    public virtual int GetCurrentLevel()
    {
        // A level past the end wraps to 1 here, so reading the current level after finishing level
        // 10 restarts the cycle.
        if (_GetApp().EmotionsGameLevel >= LAST_LIST_INDEX + 1)
        {
            ResetGame();
        }
        return _GetApp().EmotionsGameLevel;
    }

    public virtual GameLevel GetLevelInfo(int level)
    {
        // There is no bounds check: a level outside the table's keys throws KeyNotFoundException.
        return _levels[level];
    }

    public virtual GameLevel GetCurrentLevelInfo()
    {
        if (_GetApp().EmotionsGameLevel >= LAST_LIST_INDEX + 1)
        {
            ResetGame();
        }
        return _levels[_GetApp().EmotionsGameLevel];
    }

    public virtual int GetNextLevel()
    {
        // This does not wrap, so it returns 11 while level 10 is current.
        return _GetApp().EmotionsGameLevel + 1;
    }

    public virtual void IncLevel()
    {
        _GetApp().EmotionsGameLevel += 1;
        // Persists the new level at once through the App.
        _GetApp().SaveConfig();
    }

    protected App _GetApp()
    {
        if (_app == null)
        {
            _app = Injector.Resolve<App>();
        }
        return _app;
    }
}
