/*
 * Shows the bare hero level number, with no localized wording.
 */
using Assets.CodeBase.Model;

namespace View.Controllers.Stats
{
    public class HeroStatLevelText : HeroStatText
    {
        protected override string GetStatValue(StatsWrapper data)
        {
            return data.Level.ToString();
        }
    }
}
