using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;

namespace Common.Timers
{
    /// <summary>
    /// Counts the TimeLeft of effects down by DeltaTime; UnapplyExpiredEffects ends the statuses
    /// that ran out. Permanent effects keep their time.
    /// </summary>
    public class TimeLeftSystem : IExecuteSystem
    {
        private readonly IGroup<EffectEntity> _effects;
        private readonly ITime _time;

        public TimeLeftSystem(EffectContext effects, ITime time)
        {
            _time = time;
            _effects = effects.GetGroup(EffectMatcher
                .AllOf(EffectMatcher.TimeLeft)
                .NoneOf(EffectMatcher.Permanent));
        }

        public void Execute()
        {
            foreach (EffectEntity effect in _effects)
                effect.ReplaceTimeLeft(effect.TimeLeft - _time.DeltaTime);
        }
    }
}
