/*
 * Shows hero HP as current over effective maximum, each rounded, e.g. "37/120".
 */
using System;

namespace View.Controllers.Stats
{
    public class HeroHpText : HeroStatText
    {
        protected override string GetStatValue(Assets.CodeBase.Model.StatsWrapper data)
        {
            return $"{Math.Round(data.CurrentHp)}/{Math.Round(data.MaxHp.Effective)}";
        }
    }
}
