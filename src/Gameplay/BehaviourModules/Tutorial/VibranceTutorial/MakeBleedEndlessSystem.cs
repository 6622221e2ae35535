/*
 * Keeps a bleed going indefinitely on one target. Called with that target, it resets TimeLeft to
 * Duration on every applied BloodDot effect aimed at it. As long as it runs each frame, the bleed
 * never counts down to expiry. VibranceObserver calls it from its Update.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.VibranceTutorial
{
    public class MakeBleedEndlessSystem
    {
        private readonly IGroup<EffectEntity> _bleeds;

        public MakeBleedEndlessSystem(EffectContext effectContext)
        {
            _bleeds = effectContext.GetGroup(EffectMatcher.AllOf(
                EffectMatcher.EffectId,
                EffectMatcher.EffectValue,
                EffectMatcher.Kind,
                EffectMatcher.Target,
                EffectMatcher.TimeLeft,
                EffectMatcher.Duration,
                EffectMatcher.AppliedEffect));
        }

        public void Execute(IAffectable target)
        {
            foreach (EffectEntity bleed in _bleeds)
                if (bleed.Target == target && bleed.Kind == EntityIds.EffectKind.BloodDot)
                    bleed.ReplaceTimeLeft(bleed.Duration);
        }
    }
}
