/*
 * Ends an attack's parry check once its ParryCheckTimer component is removed. The filter confirms
 * the timer is still absent, so an attack whose timer was re-added before execution keeps
 * checking. Clearing CheckingParry lets MarkAttackReadyToHitSystem pick the attack up.
 */
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class FinishParryCheckTimerSystem : ReactiveSystem<AttackEntity> {
    public FinishParryCheckTimerSystem(AttackContext attacks) : base(attacks) { }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.ParryCheckTimer.Removed());

    protected override bool Filter(AttackEntity entity) =>
      entity.isCheckingParry && !entity.hasParryCheckTimer;

    protected override void Execute(List<AttackEntity> entities) {
      foreach (AttackEntity attack in entities) {
        attack.isCheckingParry = false;
      }
    }
  }
}
