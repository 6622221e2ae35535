/*
 * Shows stamina as current over effective maximum, each rounded.
 */
using System;

namespace View.Controllers.Stats
{
    public class HeroStaminaText : HeroStatText
    {
        protected override string GetStatValue(Assets.CodeBase.Model.StatsWrapper data) =>
            $"{Math.Round(data.Stamina)}/{Math.Round(data.MaxStamina.Effective)}";
    }
}
