/*
 * Groups the state systems in run order: replenishing, rage decay, rage sync, then the rage and
 * stamina bars. SyncRageStat clamps each raged entity's rage to the range 0 to MaxRage and copies
 * it to the affectable.
 */
using Assets.CodeBase.Gameplay.AffectableState.Systems;
using Gameplay.AffectableState.Systems.Replenish;
using CodeBase.Infrastructure.Systems;
using CodeBase.Gameplay.AffectableState.Systems.Replenish;
using CodeBase.Gameplay.AffectableState.Systems.View;
using Infrastructure.Injection.Systems;
using UnityEngine;

namespace Gameplay.AffectableState.Systems
{
  public class StateFeature : Feature
  {
    public StateFeature(ISystemFactory systems)
    {
      Add(systems.Create<ReplenishFeature>());
      Add(systems.Create<DecreaseRageOverTime>());
      Add(systems.Create<SyncRageStat>());
      Add(systems.Create<ProcessRageBars>());
      Add(systems.Create<ProcessStaminaBars>());
    }
  }
}


namespace Gameplay.AffectableState.Systems
{
  using Entitas;

  public class SyncRageStat : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _ragedToSync;

    public SyncRageStat(GameContext game) =>
      _ragedToSync =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.Affectable, GameMatcher.Rage, GameMatcher.MaxRage));

    public void Execute()
    {
      foreach (var affectableEntity in _ragedToSync)
      {
        // Because this runs after DecreaseRageOverTime, it clamps that system's result in the same
        // pass: with MaxRage 100, 130 becomes 100 and -5 becomes 0.
        affectableEntity.rage.Value = Mathf.Clamp(affectableEntity.Rage, 0, affectableEntity.MaxRage);
        affectableEntity.Affectable.Rage = affectableEntity.Rage;
      }
    }
  }
}
