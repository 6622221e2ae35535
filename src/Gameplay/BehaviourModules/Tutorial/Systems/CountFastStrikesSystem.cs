/*
 * Counts fast strikes for the tutorial. Each time a game entity gains Damage and Target, the
 * FastStrikesMade counter on every matching progress entity goes up by one. This happens only for
 * damage whose origin is FastStrike and whose target is not the hero's affectable.
 */
using System.Collections.Generic;
using CodeBase.View.Controllers.Hero;
using Entitas;
using Mechanics;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountFastStrikesSystem : ReactiveSystem<GameEntity>
    {
        private readonly HeroController _hero;
        private readonly IGroup<TutorialEntity> _counters;

        public CountFastStrikesSystem(TutorialContext tutorial, GameContext game, HeroController hero) : base(game)
        {
            _hero = hero;
            _counters =
                tutorial.GetGroup(
                    TutorialMatcher.AllOf(TutorialMatcher.TutorialProgress, TutorialMatcher.FastStrikesMade));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.AllOf(GameMatcher.Damage, GameMatcher.Target).Added());

        /// <summary>
        /// hasOrigin is checked before Origin because the collector does not require that
        /// component. Hits landing on the hero's own affectable are excluded.
        /// </summary>
        protected override bool Filter(GameEntity entity) =>
            entity.hasDamage &&
            entity.hasOrigin &&
            entity.Origin == DamageOrigin.FastStrike &&
            entity.Target != _hero.Affectable;

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (TutorialEntity counter in _counters)
            {
                counter.ReplaceFastStrikesMade(counter.FastStrikesMade + 1);
            }
        }
    }
}
