/*
 * Tracks the OneInRow game's progression through four fixed levels keyed 1 to 4, stored in the
 * app's EmotionsGameOneInRowLevel setting. No configurable cap applies; the hard-coded 5 is one
 * past the last level. At 5, IsLastLevel turns true and the next read of the current level resets
 * it to 1.
 */
namespace Model
{
    using System.Collections.Generic;

    public class EmotionsGameOneInRowService : EmotionsGameService, IEmotionsGameService
    {
        protected const int LAST_LIST_INDEX = 4;

        public EmotionsGameOneInRowService()
        {
            this._emotionsVariantsCount = 6;
            // Forces an unset stored level to 1 without saving it.
            if (this._GetApp().EmotionsGameOneInRowLevel <= 0)
            {
                this._GetApp().EmotionsGameOneInRowLevel = 1;
            }
            this._levels = new Dictionary<int, EmotionsGameService.GameLevel> {
                { 
                    1,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.OneInRow, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.MojZastupca, -1, 3, 10, "")
                }, 
                { 
                    2,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.OneInRow, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.Zastupca, -1, 3, 10, "")
                }, 
                { 
                    3,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.OneInRow, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.EmotionPhotos, -1, 3, 10, "")
                }, 
                { 
                    4,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.OneInRow, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.EmotionCartoons, -1, 3, 10, "")
                }
            };
        }

        public override int GetLevelCount()
        {
            return LAST_LIST_INDEX;
        }

        public override bool IsLastLevel()
        {
            // 5 is LAST_LIST_INDEX + 1, so the check matches the four entries in _levels.
            return (this._GetApp().EmotionsGameOneInRowLevel >= 5);
        }

        public override void ResetGame()
        {
            this._GetApp().EmotionsGameOneInRowLevel = 1;
        }

        public override int GetCurrentLevel()
        {
            if (this._GetApp().EmotionsGameOneInRowLevel >= 5)
            {
                this.ResetGame();
            }
            return this._GetApp().EmotionsGameOneInRowLevel;
        }

        public override EmotionsGameService.GameLevel GetCurrentLevelInfo()
        {
            if (this._GetApp().EmotionsGameOneInRowLevel >= 5)
            {
                this.ResetGame();
            }
            // After the reset the level is at most 4, so the key exists.
            return base._levels[this._GetApp().EmotionsGameOneInRowLevel];
        }

        public override int GetNextLevel()
        {
            return (this._GetApp().EmotionsGameOneInRowLevel + 1);
        }

        public override void IncLevel()
        {
            // Only this method saves the config; resets and the constructor's repair stay in
            // memory here.
            this._GetApp().EmotionsGameOneInRowLevel++;
            this._GetApp().SaveConfig();
        }
    }
}
