/*
 * Keeps harmful initiators aimed at immune targets from being processed by marking them affected
 * as initiators. This runs before ProcessEffectsSystem and removes them from its group.
 */
using Gameplay.Components;

using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Infrastructure.Systems;
using CodeBase.StaticData.Repositories.Effects;
using Entitas;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class FinalizeEffectsWithImmuneTargetsSystem : BufferedExecuteSystem<EffectEntity>
    {
        private readonly IGroup<EffectEntity> _effects;

        public FinalizeEffectsWithImmuneTargetsSystem(EffectContext effects) : base(32) => 
            _effects = effects.GetGroup(EffectMatcher.AllOf(
                    EffectMatcher.EffectId,
                    EffectMatcher.Target,
                    EffectMatcher.Initiator,
                    EffectMatcher.Prototype)
                .NoneOf(
                    EffectMatcher.AppliedEffect,
                    EffectMatcher.AffectedAsInitiator,
                    EffectMatcher.AffectingWithoutTarget));

        public override void Execute()
        {
            // Buffered because the flag takes entities out of _effects during the loop. Physical
            // damage always passes. Any other effect outside the Positive category is finalized
            // when the target has a State that reports immunity to the effect's prototype. For
            // example, non-physical Damage on a Damage-immune target is finalized, while Physical
            // damage on the same target is not.
            foreach (EffectEntity effect in _effects.GetEntities(Buffer))
                if (!(effect.Prototype == EffectTypeId.Damage && effect.hasElement && effect.Element == global::Mechanics.Element.Physical))
                    if (effect.Category != EffectCategory.Positive && effect.Target.State != null && effect.Target.State.IsImmuneTo(effect.Prototype))
                        effect.isAffectedAsInitiator = true;
        }
    }
}
