using Assets.CodeBase.Infrastructure.TimeService;
using Common.Timers.Delays;
using Common.Timers.DestroyTimer;

namespace Common.Timers
{
    /// <summary>
    /// Counts down every timer of the frame before the gameplay features read them. A delayed action
    /// runs in the frame its Delay or FrameDelay runs out.
    /// </summary>
    public class TimeDependantFeature : Feature
    {
        public TimeDependantFeature(Contexts contexts, ITime time)
        {
            Add(new DelaySystem<GameEntity>(contexts.game, GameMatcher.Delay, time));
            Add(new DelaySystem<BossEntity>(contexts.boss, BossMatcher.Delay, time));
            Add(new DelaySystem<AttackEntity>(contexts.attack, AttackMatcher.Delay, time));
            Add(new FrameDelaySystem<GameEntity>(contexts.game, GameMatcher.FrameDelay));
            Add(new DelayedActionSystem(contexts.game));

            Add(new DestroyTimerSystem<GameEntity>(contexts.game, GameMatcher.DestroyTimer, time));
            Add(new DestroyTimerSystem<BossEntity>(contexts.boss, BossMatcher.DestroyTimer, time));

            Add(new TimeLeftSystem(contexts.effect, time));
        }
    }
}
