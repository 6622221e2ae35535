/*
 * On every run, flags applied status effects whose TimeLeft has reached zero or below as
 * Unapplied. Effects without TimeLeft are never considered here.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using ModestTree;

namespace Gameplay.EffectProcessing.StatusEffects.Lifetime.Systems
{
    public class UnapplyExpiredEffects : BufferedExecuteSystem<EffectEntity>
    {
        private readonly IGroup<EffectEntity> _statusEffects;

        public UnapplyExpiredEffects(EffectContext effects)
        {
            _statusEffects = effects.GetGroup(EffectMatcher.AllOf(EffectMatcher.AppliedEffect, EffectMatcher.TimeLeft)
                .NoneOf(EffectMatcher.Unapplied));
        }
        
        public override void Execute()
        {
            // Flagging Unapplied removes the effect from the group, so the buffered copy keeps the
            // loop stable. A TimeLeft that has gone negative also counts as expired.
            foreach (var effectEntity in _statusEffects.GetEntities(Buffer))
                if(effectEntity.TimeLeft <= 0)
                    effectEntity.isUnapplied = true;
        }
    }
}
