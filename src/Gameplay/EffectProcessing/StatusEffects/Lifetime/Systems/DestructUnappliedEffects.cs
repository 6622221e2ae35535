using System.Collections.Generic;
using Entitas;

namespace Gameplay.EffectProcessing.StatusEffects.Lifetime.Systems
{
    /// <summary>
    /// Flags unapplied effects as destructed once the undo systems have finished their affections,
    /// so they stop ticking and the destruction cleanup removes them, and marks their effect id as
    /// unapplied, so the buildup displays drop it.
    /// </summary>
    public class DestructUnappliedEffects : ReactiveSystem<EffectEntity>
    {
        public DestructUnappliedEffects(EffectContext effects) : base(effects) { }

        protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
            context.CreateCollector(EffectMatcher.Unapplied.Added());

        protected override bool Filter(EffectEntity effect) => effect.isUnapplied;

        protected override void Execute(List<EffectEntity> unappliedEffects)
        {
            foreach (var effectEntity in unappliedEffects)
            {
                effectEntity.isDestructed = true;
                if (effectEntity.hasEffectId)
                    effectEntity.ReplaceUnappliedEffectId(effectEntity.EffectId);
            }
        }
    }
}
