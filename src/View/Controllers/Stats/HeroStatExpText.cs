/*
 * Shows experience as current over the amount needed for the next level, each rounded, e.g.
 * "40/100".
 */
using System;
using Assets.CodeBase.Model;

namespace View.Controllers.Stats
{
    public class HeroStatExpText : HeroStatText
    {
        protected override string GetStatValue(StatsWrapper data)
        {
            return $"{Math.Round(data.CurrentXp)}/{Math.Round(data.NextLevelXp)}";
        }
    }
}
