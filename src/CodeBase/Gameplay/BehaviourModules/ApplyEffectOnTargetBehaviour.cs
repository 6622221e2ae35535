/*
 * Works like the position-based version but applies effects to target objects. The callback is
 * stored in the conductor's slot for abilities 1 to 4, and the ability is then played. When the
 * callback runs, it applies every effect to each target that still exists at that moment.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Common.Extensions;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;

namespace CodeBase.Gameplay.BehaviourModules
{
    public class ApplyEffectOnTargetBehaviour : BehaviourModule
    {
        public void ApplyEffectsOnAbility(int abilityIndex, List<EffectDescription> effects, IAffectable producer,
            List<IAffectable> targets)
        {
            Action callback = () => ApplyEffects(effects, producer, targets);

            // Only indices 1 to 4 have slots here. Any other index sets no callback before
            // PlayAbility is called.
            switch (abilityIndex)
            {
                case 1:
                    Parent.Conductor.Ability1FrameCallback = callback;
                    break;
                case 2:
                    Parent.Conductor.Ability2FrameCallback = callback;
                    break;
                case 3:
                    Parent.Conductor.Ability3FrameCallback = callback;
                    break;
                case 4:
                    Parent.Conductor.Ability4FrameCallback = callback;
                    break;
            }

            Parent.Conductor.PlayAbility(abilityIndex);
        }

        /// <summary>
        /// Targets are checked when the callback runs, not when it is stored, so a target destroyed
        /// in between is skipped. Two live targets and three effects give six entities.
        /// </summary>
        private void ApplyEffects(List<EffectDescription> effects, IAffectable producer,
            IEnumerable<IAffectable> targets)
        {
            foreach (IAffectable target in targets)
            {
                if (!target.IsDestroyedOrNull())
                {
                    foreach (EffectDescription effect in effects)
                    {
                        CreateEffectEntity.AsEffect(effect, producer, target, true);
                    }
                }
            }
        }
    }
}
