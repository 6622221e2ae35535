using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Common.Timers.Delays
{
    /// <summary>
    /// Runs the DelayedAction of an entity whose Delay and FrameDelay are both over, then destroys
    /// the entity, which only carried the action.
    /// </summary>
    public class DelayedActionSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _actions;

        public DelayedActionSystem(GameContext game) : base(64) =>
            _actions = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.DelayedAction)
                .NoneOf(GameMatcher.Delay, GameMatcher.FrameDelay));

        public override void Execute()
        {
            foreach (GameEntity delayed in _actions.GetEntities(Buffer))
            {
                System.Action action = delayed.DelayedAction;
                delayed.Destroy();
                action();
            }
        }
    }
}
