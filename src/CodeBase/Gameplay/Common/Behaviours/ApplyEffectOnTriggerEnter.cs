/*
 * Spawns every listed effect the first time a collider on one of AffectedLayers enters this 2D
 * trigger, and ignores every later entry. Effects appear at OverrideEffectPoint when it is
 * assigned, otherwise at this object's position. They are credited to the SetProducer value or to
 * the environment producer.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Controllers;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class ApplyEffectOnTriggerEnter : ControllerBase, ISetProducer
    {
        public List<EffectDescription> Effects;
        public LayerMask AffectedLayers;
        public Transform OverrideEffectPoint;

        private IAffectable _producer;
        /// <summary>
        /// Set after the first matching entry and never reset here, which makes the trigger fire
        /// only once.
        /// </summary>
        private bool _affected;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (_affected || !other.IsOfLayer(AffectedLayers))
                return;
            
            foreach (EffectDescription effectDescription in Effects)
            {
                CreateEffectEntity.AsEffect(effectDescription, 
                    _producer ?? EnvironmentProducer.Instance, 
                    EffectPosition(),
                    true
                );
            }

            _affected = true;
        }

        private Vector3 EffectPosition()
        {
            // Unity's bool test on an Object also treats a destroyed Transform as missing.
            return !OverrideEffectPoint ? transform.position : OverrideEffectPoint.position;
        }

        public void SetProducer(IAffectable producer)
        {
            _producer = producer;
        }
    }
}
