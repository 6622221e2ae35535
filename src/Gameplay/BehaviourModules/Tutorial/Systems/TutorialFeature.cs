/*
 * Groups the tutorial's Entitas systems into one feature, which runs them in the order they are
 * added. The systems that depend on the hero receive the resolved hero from hero.Value when the
 * feature is built.
 */
using CodeBase.View.Controllers.Hero;
using Infrastructure.Injection;
using Infrastructure.Injection.Systems;

namespace Gameplay.BehaviourModules.Tutorial.Systems {
  public class TutorialFeature : Feature {
    public TutorialFeature(
      ISystemFactory systems,
      LazyResolve<HeroController> hero
    ) {
      Add(systems.Create<ActivateTutorialScenarioSystem>());
      // Each system that reads the hero gets the same HeroController, so the hero must be
      // resolvable when this feature is constructed.
      Add(systems.Create<CountFastStrikesSystem>(hero.Value));
      Add(systems.Create<ActivateStrongStrikeTutorialSystem>());
      Add(systems.Create<CountStrongStrikesSystem>(hero.Value));
      Add(systems.Create<ActivateEnchantedStrikeTutorialSystem>());
      Add(systems.Create<WatchBleedStacksSystem>(hero.Value));
      Add(systems.Create<CountHealsSystem>());
      Add(systems.Create<ActivateBlockTutorialSystem>());
      Add(systems.Create<CountParriesSystem>());
      Add(systems.Create<ActivateRiposteTutorialSystem>());
      Add(systems.Create<CountBlocksSystem>());
      Add(systems.Create<CountParryAsBlocksSystem>());
      Add(systems.Create<ActivateParryTutorialSystem>());
      Add(systems.Create<CountProjectileBlocksSystem>());
      Add(systems.Create<ActivateParryTutorialSystemDeprecated>());
      Add(systems.Create<CountRipostesSystem>());
      Add(systems.Create<FinishTutorialSystem>());
      Add(systems.Create<CountDodgeSpellsSystem>());
      Add(systems.Create<CleanupTutorialTipsLanguageRefreshSystem>());
    }
  }
}
