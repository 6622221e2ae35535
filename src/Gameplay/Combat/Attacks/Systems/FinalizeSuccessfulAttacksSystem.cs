/*
 * Marks every attack destructed once it has dealt damage. AttackFeature adds this system after the
 * other DealtDamage reactions, so they act on the attack before it is flagged.
 */
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class FinalizeSuccessfulAttacksSystem : ReactiveSystem<AttackEntity> {
    public FinalizeSuccessfulAttacksSystem(AttackContext attackContext) : base(attackContext) { }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.DealtDamage.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isDealtDamage;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        attack.isDestructed = true;
      }
    }
  }
}
