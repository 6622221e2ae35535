/*
 * Ends status effects and next-hit modifiers whose owner is gone. An applied effect whose target
 * is dead or has no Appearance is flagged Unapplied. A next-hit-modifier affection whose producer
 * is dead or has no Appearance is flagged Destructed.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using ModestTree;

namespace Gameplay.EffectProcessing.StatusEffects.Lifetime.Systems
{
    public class UnapplyEffectsOnDeadTargets : BufferedExecuteSystem<EffectEntity>
    {
        private readonly IGroup<EffectEntity> _statusEffects;
        private readonly IGroup<AffectionEntity> _nextHitModifiers;

        public UnapplyEffectsOnDeadTargets(EffectContext effects, AffectionContext affections)
        {
            // Unapplied effects are excluded, so an effect is flagged only once, and setting the
            // flag removes it from this group.
            _statusEffects = effects.GetGroup(EffectMatcher.AllOf(EffectMatcher.AppliedEffect, EffectMatcher.Target)
                .NoneOf(EffectMatcher.Unapplied));
            _nextHitModifiers = affections.GetGroup(AffectionMatcher.AllOf(AffectionMatcher.NextHitModifier,
                AffectionMatcher.Producer, AffectionMatcher.EffectValue).NoneOf(AffectionMatcher.Destructed));
        }
        
        public override void Execute()
        {
            // The effects are copied into the buffer first, since flagging Unapplied changes the
            // group while the loop is running.
            foreach (var effectEntity in _statusEffects.GetEntities(Buffer))
                if(effectEntity.Target.IsDead || effectEntity.Target.Appearance == null)
                    effectEntity.isUnapplied = true;
            
            // Flagging Destructed removes the entity from this group, so the loop works on the
            // array returned by GetEntities instead of the live group.
            foreach (var effectEntity in _nextHitModifiers.GetEntities())
                if(effectEntity.Producer.IsDead || effectEntity.Producer.Appearance == null)
                    effectEntity.isDestructed = true;
        }
    }
}
