/*
 * Fills the shared stat bar with the hero's HP. The bar shows current HP over effective maximum,
 * the value text shows both rounded, and the regen text shows the effective HP regeneration stat.
 */
using Assets.CodeBase.Gameplay;
using Mechanics;
using System;

namespace CodeBase.View.Controllers.Stats
{
  public class HeroHPStatSlider : HeroStatSlider
  {
    public string ValueTextFormat;
    public string RegenTextFormat;

    protected override float GetSliderValue(Assets.CodeBase.Model.StatsWrapper data) =>
      data.CurrentHp / data.MaxHp.Effective;

    /// <summary>
    /// The format gets rounded current HP as {0} and rounded maximum HP as {1}.
    /// </summary>
    protected override string GetValueText(Assets.CodeBase.Model.StatsWrapper data) =>
      string.Format(ValueTextFormat,
        Math.Round(data.CurrentHp),
        Math.Round(data.MaxHp.Effective));

    protected override string GetRegenText(Assets.CodeBase.Model.StatsWrapper data) =>
      string.Format(RegenTextFormat, 
        data[StatsMain.HPRegen].Effective);
  }
}
