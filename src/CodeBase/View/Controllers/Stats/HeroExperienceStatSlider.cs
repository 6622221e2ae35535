/*
 * Hero stat slider for experience. It fills by current XP over next-level XP, labels itself with
 * both values through ValueTextFormat, and shows no regeneration text.
 */
using Assets.CodeBase.Model;

namespace CodeBase.View.Controllers.Stats
{
  public class HeroExperienceStatSlider : HeroStatSlider
  {
    public string ValueTextFormat;
    
    protected override float GetSliderValue(StatsWrapper data) =>
      data.CurrentXp / data.NextLevelXp;
    
    protected override string GetValueText(StatsWrapper data) =>
      string.Format(ValueTextFormat, data.CurrentXp, data.NextLevelXp);

    protected override string GetRegenText(StatsWrapper data) => "";
  }
}
