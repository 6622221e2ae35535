/*
 * Spawns every listed effect at the Position transform whenever the component is enabled, and also
 * when ApplyEffects is called on its own. The effects are credited to the producer given through
 * SetProducer, or to the environment producer when none was set.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Controllers;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class ApplyEffectOnEnable : ControllerBase, ISetProducer
    {
        public List<EffectDescription> Effects;
        public Transform Position;
        
        /// <summary>
        /// Stays null until SetProducer runs, and null means the environment is the producer.
        /// </summary>
        private IAffectable _producer;

        protected override void OnEnabled()
        {
            base.OnEnabled();
            ApplyEffects();
        }

        [UsedImplicitly]
        public void ApplyEffects()
        {
            // ApplyEffects is public, so this guard stops a disabled or inactive component from
            // spawning effects.
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            
            foreach (EffectDescription effectDescription in Effects)
            {
                CreateEffectEntity.AsEffect(effectDescription, 
                    _producer ?? EnvironmentProducer.Instance, 
                    Position.position,
                    true
                    );
            }
        }

        public void SetProducer(IAffectable producer)
        {
            _producer = producer;
        }
    }
}
