/*
 * Adds killed boss adds to every vessel kill counter. The collector gathers game entities that
 * gain Killed while carrying BossAdd, and each batch raises all KilledVessels counters.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
    public class CountKilledVesselsSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<BossEntity> _killCounters;

        public CountKilledVesselsSystem(GameContext game, BossContext midgetBoss) : base(game) =>
            _killCounters = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.KilledVessels, BossMatcher.BossDependant));

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.AllOf(GameMatcher.Killed, GameMatcher.BossAdd).Added());

        /// <summary>
        /// Accepts every collected entity, so the trigger's matcher alone decides what counts.
        /// </summary>
        protected override bool Filter(GameEntity vessel) => true;

        /// <summary>
        /// Example: a counter at 2 and three kills in one batch becomes 5.
        /// </summary>
        protected override void Execute(List<GameEntity> killed)
        {
            // One batch adds the number of vessels that died together.
            foreach (var counter in _killCounters)
                counter.ReplaceKilledVessels(counter.KilledVessels + killed.Count);
        }
    }
}
