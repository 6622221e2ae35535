/*
 * Runs the HP replenish system and then the stamina replenish system as one feature.
 */
using CodeBase.Infrastructure.Systems;
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.AffectableState.Systems.Replenish
{
  public class ReplenishFeature : Feature
  {
    public ReplenishFeature(ISystemFactory systems)
    {
      Add(systems.Create<ReplenishHpSystem>());
      Add(systems.Create<global::Gameplay.AffectableState.Systems.Replenish.ReplenishStaminaSystem>());
    }
  }
}
