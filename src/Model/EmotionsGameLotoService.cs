/*
 * Runs the Loto game's level progression over five fixed level definitions keyed 1 to 5, with the
 * current level kept in the app's EmotionsGameLotoLevel setting. EmotionsGameLotoMaxLevel caps the
 * playable range through _GetMaxLevel. Once the level passes that cap, IsLastLevel reports it and
 * the next read of the current level resets it to 1. IncLevel is the only member here that saves
 * the config.
 */
namespace Model
{
    using System.Collections.Generic;

    public class EmotionsGameLotoService : EmotionsGameService, IEmotionsGameService
    {
        protected const int LAST_LIST_INDEX = 5;

        public EmotionsGameLotoService()
        {
            this._emotionsVariantsCount = 6;
            // Repairs an unset stored level so the dictionary lookups start at key 1; this repair
            // is not saved here.
            if (this._GetApp().EmotionsGameLotoLevel <= 0)
            {
                this._GetApp().EmotionsGameLotoLevel = 1;
            }
            this._levels = new Dictionary<int, EmotionsGameService.GameLevel> {
                { 
                    1,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Loto, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.MojZastupca, -1, 5, -1, "(zástupca - zástupca)")
                }, 
                { 
                    2,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Loto, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.Zastupca, -1, 5, -1,"(zástupca - podobný zástupca)")
                }, 
                { 
                    3,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Loto, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.Photos, -1, 3, -1, "(zástupca - fotka)")
                }, 
                { 
                    4,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Loto, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.Cartoons, -1, 3, -1, "(zástupca - kreslená postava)")
                }, 
                { 
                    5,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Loto, EmotionsGameService.ArtifactType.Photos, EmotionsGameService.ArtifactType.Cartoons, -1, 3, -1, "(fotka - kreslená postava)")
                }
            };
        }

        public override int GetLevelCount()
        {
            return LAST_LIST_INDEX;
        }

        protected int _GetMaxLevel()
        {
            // A max of zero or less means no cap, and a value above 5 is clamped. Example: max 3
            // keeps 3, while max 0 or 9 gives 5.
            int emotionsGameLotoMaxLevel = this._GetApp().EmotionsGameLotoMaxLevel <= 0 ? LAST_LIST_INDEX : this._GetApp().EmotionsGameLotoMaxLevel;
            emotionsGameLotoMaxLevel = emotionsGameLotoMaxLevel > LAST_LIST_INDEX ? LAST_LIST_INDEX : emotionsGameLotoMaxLevel;
            return emotionsGameLotoMaxLevel;
        }

        public override bool IsLastLevel()
        {
            // True once IncLevel has moved past the cap; with a max of 3 this happens at level 4.
            return ((this._GetApp().EmotionsGameLotoLevel) >= (_GetMaxLevel() + 1));
        }

        public override void ResetGame()
        {
            this._GetApp().EmotionsGameLotoLevel = 1;
        }

        public override int GetCurrentLevel()
        {
            if (this._GetApp().EmotionsGameLotoLevel >= (_GetMaxLevel() + 1))
            {
                // The reset is not saved here.
                this.ResetGame();
            }
            return this._GetApp().EmotionsGameLotoLevel;
        }

        public override EmotionsGameService.GameLevel GetCurrentLevelInfo()
        {
            if (this._GetApp().EmotionsGameLotoLevel >= (_GetMaxLevel() + 1))
            {
                this.ResetGame();
            }
            // After the reset, a level that started at 1 or more lies between 1 and the cap, which
            // is at most 5, so the key exists.
            return base._levels[this._GetApp().EmotionsGameLotoLevel];
        }

        public override int GetNextLevel()
        {
            // Does not change or save the level, and may return one past the cap.
            return (this._GetApp().EmotionsGameLotoLevel + 1);
        }

        public override void IncLevel()
        {
            this._GetApp().EmotionsGameLotoLevel++;
            this._GetApp().SaveConfig();
        }
    }
}
