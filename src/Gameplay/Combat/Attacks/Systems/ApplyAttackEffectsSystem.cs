/*
 * Turns an attack's effect descriptions into effect entities once the attack has dealt damage to a
 * target. For each description it creates one effect, with the attack's producer as the source and
 * its target as the recipient.
 */
using System.Collections.Generic;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class ApplyAttackEffectsSystem : ReactiveSystem<AttackEntity> {
    public ApplyAttackEffectsSystem(AttackContext attackContext) : base(attackContext) { }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.DealtDamage.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isDealtDamage && 
      attack.hasEffects &&
      attack.hasTarget &&
      AttackAppliesEffects(attack);

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        foreach (EffectDescription effect in attack.Effects) {
          CreateEffectEntity.AsEffect(effect, attack.Producer, attack.Target);
        }
      }
    }

    /// <summary>
    /// Perilous attacks apply their effects even when blocked, and every other attack applies them
    /// only if it was not blocked. For example, a blocked attack that is not perilous returns false
    /// and its effects are skipped.
    /// </summary>
    private static bool AttackAppliesEffects(AttackEntity attack) {
      if (attack.isPerilous)
        return true;

      return !attack.isBlocked;
    }
  }
}
