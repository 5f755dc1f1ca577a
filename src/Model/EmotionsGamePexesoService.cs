/*
 * Tracks the Pexeso game's progression through five fixed levels keyed 1 to 5, stored in the app's
 * EmotionsGamePexesoLevel setting and capped by EmotionsGamePexesoMaxLevel. The current-level
 * readers reset a level past the cap to 1 before using it, and only IncLevel saves the config.
 * Every numeric GameLevel argument here is -1, so these levels differ only in their artifact types
 * and label.
 */
namespace Model
{
    using System.Collections.Generic;

    public class EmotionsGamePexesoService : EmotionsGameService
    {
        protected const int LAST_LIST_INDEX = 5;

        public EmotionsGamePexesoService()
        {
            this._emotionsVariantsCount = 6;
            // Repairs a level of zero or less to 1 so lookups start at key 1; this repair is not
            // saved.
            if (this._GetApp().EmotionsGamePexesoLevel <= 0)
            {
                this._GetApp().EmotionsGamePexesoLevel = 1;
            }
            base._levels = new Dictionary<int, EmotionsGameService.GameLevel> {
                { 
                    1,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Pexeso, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.MojZastupca, -1, -1, -1, "(zástupca - zástupca)")
                }, 
                { 
                    2,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Pexeso, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.Zastupca, -1, -1, -1, "(zástupca - podobný zástupca)")
                }, 
                { 
                    3,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Pexeso, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.Photos, -1, -1, -1, "(zástupca - fotka)")
                }, 
                { 
                    4,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Pexeso, EmotionsGameService.ArtifactType.MojZastupca, EmotionsGameService.ArtifactType.Cartoons, -1, -1, -1, "(zástupca - kreslená postava)")
                }, 
                { 
                    5,
                    new EmotionsGameService.GameLevel(EmotionsGameService.GameType.Pexeso, EmotionsGameService.ArtifactType.Photos, EmotionsGameService.ArtifactType.Cartoons, -1, -1, -1, "(fotka - kreslená postava)")
                }
            };
        }

        public override int GetLevelCount()
        {
            return LAST_LIST_INDEX;
        }

        public override bool IsLastLevel()
        {
            // True once the level reaches the cap plus one, that is, after IncLevel on the last
            // allowed level.
            return ((this._GetApp().EmotionsGamePexesoLevel) >= (_GetMaxLevel() + 1));
        }

        public override void ResetGame()
        {
            this._GetApp().EmotionsGamePexesoLevel = 1;
        }

        protected int _GetMaxLevel()
        {
            // Zero or less means all 5 levels, and larger values are clamped to 5. Example: max 2
            // lets levels 1 and 2 play and resets at 3.
            int emotionsGamePexesoMaxLevel = this._GetApp().EmotionsGamePexesoMaxLevel <= 0 ? LAST_LIST_INDEX : this._GetApp().EmotionsGamePexesoMaxLevel;
            emotionsGamePexesoMaxLevel = emotionsGamePexesoMaxLevel > LAST_LIST_INDEX ? LAST_LIST_INDEX : emotionsGamePexesoMaxLevel;
            return emotionsGamePexesoMaxLevel;
        }

        public override int GetCurrentLevel()
        {
            if (this._GetApp().EmotionsGamePexesoLevel >= (_GetMaxLevel() + 1))
            {
                this.ResetGame();
            }
            return this._GetApp().EmotionsGamePexesoLevel;
        }

        public override EmotionsGameService.GameLevel GetCurrentLevelInfo()
        {
            if (this._GetApp().EmotionsGamePexesoLevel >= (_GetMaxLevel() + 1))
            {
                this.ResetGame();
            }
            // The reset above keeps the key between 1 and the cap, so the lookup succeeds for a
            // level that was at least 1.
            return base._levels[this._GetApp().EmotionsGamePexesoLevel];
        }

        public override int GetNextLevel()
        {
            // Only reports the following number, which may be one past the cap; nothing is saved.
            return (this._GetApp().EmotionsGamePexesoLevel + 1);
        }

        public override void IncLevel()
        {
            this._GetApp().EmotionsGamePexesoLevel++;
            this._GetApp().SaveConfig();
        }
    }
}
