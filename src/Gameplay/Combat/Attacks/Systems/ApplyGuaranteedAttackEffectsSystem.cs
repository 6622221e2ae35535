/*
 * Spawns an attack's guaranteed effects at the attack's world position as soon as it becomes ready
 * to hit. Because AttackFeature runs this system before AttackHitSystem, the effects are created
 * whether the later hit check misses or finds a target.
 */
using System.Collections.Generic;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class ApplyGuaranteedAttackEffectsSystem : ReactiveSystem<AttackEntity> {
    public ApplyGuaranteedAttackEffectsSystem(AttackContext attacks) : base(attacks) { }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.ReadyToHit.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isReadyToHit &&
      !attack.isDestructed &&
      attack.hasGuaranteedEffects;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        foreach (EffectDescription effect in attack.GuaranteedEffects) {
          CreateEffectEntity.AsEffect(effect, attack.Producer, attack.WorldPosition);
        }
      }
    }
  }
}
