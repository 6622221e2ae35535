/*
 * Builds the vibrance spell systems in run order: heat increase, the spell itself, overheat
 * cooling, bar filling, watcher updates, and finally the nested cursor effects feature. hero.Value
 * is read here, when the feature is constructed.
 */
using CodeBase.Gameplay.Skills;
using CodeBase.View.Controllers.Hero;
using Infrastructure.Injection;
using Infrastructure.Injection.Systems;

namespace Gameplay.Skills
{
  public class VibranceSpellFeature : Feature
  {
    public VibranceSpellFeature(ISystemFactory systems, LazyResolve<HeroController> hero)
    {
      Add(systems.Create<IncreaseSpellHeatSystem>());
      Add(systems.Create<VibranceSpellSystem>(hero.Value));
      Add(systems.Create<CoolSkillOverheatSystem>());
      Add(systems.Create<FillOverheatBarsSystem>());
      Add(systems.Create<UpdateOverheatWatchersSystem>());
      Add(systems.Create<CursorFxFeature>());
    }
  }
}
