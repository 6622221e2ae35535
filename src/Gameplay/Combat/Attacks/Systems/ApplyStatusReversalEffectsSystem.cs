/*
 * When a strong attack deals damage, reverses its producer's reversible statuses onto the target.
 * For every status returned by AllReversibleStatuses, each reversal effect is spawned from
 * producer to target and moved to the attack's world position. After that, the status is marked
 * unapplied unless it is flagged to stay.
 */
using System.Collections.Generic;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class ApplyStatusReversalEffectsSystem : ReactiveSystem<AttackEntity> {
    public ApplyStatusReversalEffectsSystem(AttackContext attackContext) : base(attackContext) { }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.DealtDamage.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isDealtDamage &&
      attack.isStrongAttack &&
      attack.hasTarget &&
      attack.hasProducer;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        foreach (EffectEntity statusEntity in attack.Producer.AllReversibleStatuses()) {
          
          foreach (EffectParams param in statusEntity.ReversalEffects) {
            CreateEffectEntity
              .AsEffect(param, attack.Producer, attack.Target)
              .ReplaceWorldPosition(attack.WorldPosition);
          }
          // Statuses without the stays flag are used up by the reversal, while statuses with it
          // are left in place.
          if (statusEntity.isReversalStatusStays == false) {
            statusEntity.isUnapplied = true;
          }
        }
      }
    }
  }
}
