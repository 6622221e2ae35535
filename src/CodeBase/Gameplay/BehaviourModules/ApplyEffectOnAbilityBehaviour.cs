/*
 * Defers effect creation until an ability plays. ApplyEffectsOnAbility wraps the effect list,
 * producer and position in a callback, stores it in the parent conductor's slot for the chosen
 * ability index, and then plays that ability. ApplyEffects does not run when the callback is
 * stored. When the stored callback is invoked, it creates one effect entity per description at the
 * captured world position.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules
{
    public class ApplyEffectOnAbilityBehaviour : BehaviourModule
    {
        public void ApplyEffectsOnAbility(int abilityIndex, List<EffectDescription> effects, IAffectable producer,
            Vector2 worldPosition)
        {
            // The lambda captures the list by reference, so anything added to or removed from
            // effects before the callback runs is seen when it runs.
            Action callback = () => ApplyEffects(effects, producer, worldPosition);

            // Indices 1 to 9 each map to their own slot. Any other index stores no callback, but
            // PlayAbility is still called with it.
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
                case 5:
                    Parent.Conductor.Ability5FrameCallback = callback;
                    break;
                case 6:
                    Parent.Conductor.Ability6FrameCallback = callback;
                    break;
                case 7:
                    Parent.Conductor.Ability7FrameCallback = callback;
                    break;
                case 8:
                    Parent.Conductor.Ability8FrameCallback = callback;
                    break;
                case 9:
                    Parent.Conductor.Ability9FrameCallback = callback;
                    break;
            }

            // Called after the slot is assigned, so this call's callback is already in place when
            // the ability starts.
            Parent.Conductor.PlayAbility(abilityIndex);
        }

        /// <summary>
        /// An empty list creates nothing. With three descriptions, three entities are created, all
        /// at the same position and with the same producer.
        /// </summary>
        private void ApplyEffects(List<EffectDescription> effects, IAffectable producer, Vector2 worldPosition)
        {
            foreach (EffectDescription effect in effects)
            {
                CreateEffectEntity.AsEffect(effect, producer, worldPosition, true);
            }
        }
    }
}
