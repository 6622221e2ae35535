/*
 * Applies every listed ApplyEffectOnEvent in one call. Before applying, it gives each one the
 * stored producer, or EnvironmentProducer.Instance when no producer has been set.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.EffectProcessing;
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using JetBrains.Annotations;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class ApplyMultiEffectsOnEvent : ControllerBase, ISetProducer
    {
        public List<ApplyEffectOnEvent> EffectOnEventAppliers;
        private IAffectable _producer;

        public void SetProducer(IAffectable producer) =>
            _producer = producer;

        [UsedImplicitly]
        public void MultiApplyEffects()
        {
            // Does nothing when the component is disabled or its object is inactive in the
            // hierarchy.
            if (!enabled || !gameObject.activeInHierarchy)
                return;

            foreach (ApplyEffectOnEvent applier in EffectOnEventAppliers)
            {
                applier.SetProducer(_producer ?? EnvironmentProducer.Instance);
                applier.ApplyEffects();
            }
        }
    }
}
