/*
 * Marks triggered initiators whose target's appearance reports destroyed as affected. This removes
 * them from ProcessEffectsSystem's initiator group, and unless they carry an area link,
 * CleanupAffectedSingleInitiators can then destroy them.
 */
using Assets.CodeBase.Common.Extensions;
using Entitas;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    // When effect triggered and target destroyed instead of canceling -> cancel affection
    public class FinalizeEffectsWithDestroyedTargetsSystem : IExecuteSystem
    {
        private readonly IGroup<EffectEntity> _effects;

        public FinalizeEffectsWithDestroyedTargetsSystem(EffectContext effects) =>
            _effects = effects.GetGroup(
                EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.Initiator)
                    .NoneOf(EffectMatcher.AffectingWithoutTarget));

        public void Execute()
        {
            // The group is iterated directly without a buffer, since its matcher does not test
            // AffectedAsInitiator and setting that flag leaves membership unchanged.
            foreach (EffectEntity effect in _effects)
                if (TargetWasDestroyed(effect))
                    effect.isAffectedAsInitiator = true;
        }

        private static bool TargetWasDestroyed(EffectEntity effect) =>
            effect.Target.Appearance.Destroyed();
    }
}
