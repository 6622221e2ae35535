/*
 * Carries the affections tied to one effect, split between those on its producer and those on its
 * target. The lists are public and Without filters them in place.
 */
using System.Collections.Generic;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class Affections
    {
        public List<AffectionEntity> OnProducer;
        public List<AffectionEntity> OnTarget;
        
        public Affections(List<AffectionEntity> onProducer, List<AffectionEntity> onTarget)
        {
            OnProducer = onProducer;
            OnTarget = onTarget;
        }

        public override string ToString() => string.Format("Onproducer: {0}, OnTarget: {1}", OnProducer.Count, OnTarget.Count);
    }
}
