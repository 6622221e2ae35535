/*
 * Collects the magician's systems, which run in the order added. Dagger setup precedes the dagger
 * attack, and in the second phase appear runs between route start and route stop.
 */
namespace Gameplay.Bosses.Magician {
  using Infrastructure.Injection.Systems;
  using Systems.FirstPhase;
  using Systems.SecondPhase;

  public class MagicianBossFeature : Feature {
    public MagicianBossFeature(ISystemFactory systems) {
      Add(systems.Create<SetupDaggerAttackSystem>());
      Add(systems.Create<DaggerAttackSystem>());

      Add(systems.Create<DisappearSystem>());
      Add(systems.Create<InvisibleShapeRouteStartSystem>());
      Add(systems.Create<MagicianAppearSystem>());
      Add(systems.Create<InvisibleShapeRouteStopSystem>());
    }
  }
}
