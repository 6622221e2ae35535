/*
 * Stamina version of the stat bar. The bar shows stamina over its effective maximum, the value
 * text shows both rounded, and the regen text shows the StaminaRegenFreq stat.
 */
using Assets.CodeBase.Gameplay;
using Mechanics;
using System;
using Common;

namespace CodeBase.View.Controllers.Stats
{
  public class HeroStaminaStatSlider: HeroStatSlider
  {
    public string ValueTextFormat;
    public string RegenTextFormat;

    protected override float GetSliderValue(Assets.CodeBase.Model.StatsWrapper data) =>
      data.Stamina / data.MaxStamina.Effective;

    protected override string GetValueText(Assets.CodeBase.Model.StatsWrapper data) =>
      string.Format(ValueTextFormat,
        Math.Round(data.Stamina),
        Math.Round(data.MaxStamina.Effective));

    protected override string GetRegenText(Assets.CodeBase.Model.StatsWrapper data)
    {
      float per1 = data[StatsMain.StaminaRegenFreq].Effective;
      // Rounded to one decimal place, so 2.46 reaches the format as 2.5.
      return string.Format(RegenTextFormat, Math.Round(per1, 1));
    }
  }
}
