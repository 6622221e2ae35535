/*
 * Counts down the ParryCheckTimer on every attack that has one, subtracting frame delta time each
 * Execute. When the timer reaches zero or below, the component is removed.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using CodeBase.Infrastructure.Systems;
using Entitas;
using UnityEngine;

namespace Gameplay.Combat.Attacks.Systems
{
  public class ParryCheckTimerSystem : BufferedExecuteSystem<AttackEntity>
  {
    private readonly IGroup<AttackEntity> _attacks;
    private readonly ITime _time;

    public ParryCheckTimerSystem(AttackContext attackContext, ITime time)
    {
      _time = time;
      _attacks = attackContext.GetGroup(AttackMatcher.ParryCheckTimer);
    }

    public override void Execute()
    {
      // Iterates a buffered copy, because removing the timer takes the entity out of the group in
      // the middle of the loop.
      foreach (var attack in _attacks.GetEntities(this.Buffer))
      {
        attack.ReplaceParryCheckTimer(attack.ParryCheckTimer - _time.DeltaTime);

        if (attack.ParryCheckTimer <= 0)
          attack.RemoveParryCheckTimer();
      }
    }
  }
}
