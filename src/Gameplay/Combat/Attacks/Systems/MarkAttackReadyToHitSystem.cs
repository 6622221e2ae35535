/*
 * Flags attacks as ready to hit once nothing holds them back: any attack with an id and no delay,
 * wind-up, parry check, parry or existing ReadyToHit flag.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class MarkAttackReadyToHitSystem : BufferedExecuteSystem<AttackEntity> {
    private readonly IGroup<AttackEntity> _attacks;

    public MarkAttackReadyToHitSystem(AttackContext attackContext) : base(16) {
      _attacks = attackContext.GetGroup(AttackMatcher
        .AllOf(AttackMatcher.Id)
        .NoneOf(
          AttackMatcher.Delay, 
          AttackMatcher.WindingUp, 
          AttackMatcher.CheckingParry,
          AttackMatcher.Parried,
          AttackMatcher.ReadyToHit));
    }

    public override void Execute() {
      // The group is copied into the buffer first, because setting ReadyToHit removes the attack
      // from the group while the loop runs.
      foreach (AttackEntity attack in _attacks.GetEntities(Buffer)) {
        attack.isReadyToHit = true;
      }
    }
  }
}
