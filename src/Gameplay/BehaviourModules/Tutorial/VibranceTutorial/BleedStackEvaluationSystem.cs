/*
 * Looks up the bleed value on a target. The group holds effect entities that have an id, value,
 * kind, target and applied effect. Evaluate returns the EffectValue of the first BloodDot effect
 * found on the target, in group enumeration order, or 0 when there is none. Multiple matches are
 * not summed.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.VibranceTutorial
{
    public class BleedStackEvaluationSystem
    {
        private readonly Entitas.IGroup<EffectEntity> _bleeds;

        public BleedStackEvaluationSystem(EffectContext effectContext)
        {
            _bleeds = effectContext.GetGroup(EffectMatcher
                .AllOf(
                    EffectMatcher.EffectId, 
                    EffectMatcher.EffectValue,
                    EffectMatcher.Kind,
                    EffectMatcher.Target,
                    EffectMatcher.AppliedEffect));
        }

        public float Evaluate(IAffectable target)
        {
            foreach (var bleed in _bleeds)
            {
                if (bleed.Target == target && bleed.Kind == EffectKind.BloodDot)
                {
                    return bleed.EffectValue;
                }
            }

            return 0f;
        }
    }
}
