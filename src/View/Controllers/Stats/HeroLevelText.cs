/*
 * Shows the hero level through the localized format under LevelWithValueKey, with the level
 * filling its {0} slot.
 */
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;

namespace View.Controllers.Stats
{
    public class HeroLevelText : HeroStatText
    {
        private const string LevelWithValueKey = "stats/stat_panel/levelWithValue";
        
        protected override string GetStatValue(StatsWrapper data)
        {
            return string.Format(ScenarioExtensions.LocalizeOrWarnAndUseTerm(LevelWithValueKey), data.Level);
        }
    }
}
