/*
 * Counts strong strikes for the tutorial. When a game entity gains Damage, StrongAttack and Target
 * together and its target is not the hero's affectable, StrongStrikesMade on every matching
 * progress entity goes up by one.
 */
using System.Collections.Generic;
using CodeBase.View.Controllers.Hero;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountStrongStrikesSystem:ReactiveSystem<GameEntity>
    {
        private readonly IGroup<TutorialEntity> _counters;
        private readonly HeroController _hero;

        public CountStrongStrikesSystem(TutorialContext tutorial, GameContext game, HeroController hero) : base(game)
        {
            _hero = hero;
            _counters = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.StrongStrikesMade));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Damage,
                GameMatcher.StrongAttack,
                GameMatcher.Target).Added());

        /// <summary>
        /// Damage is rechecked because it may have been removed before the system runs. Hits on the
        /// hero never count.
        /// </summary>
        protected override bool Filter(GameEntity entity) =>
            entity.hasDamage &&
            entity.Target != _hero.Affectable;

        protected override void Execute(List<GameEntity> entities)
        {
            // Adds one per execution, not one per collected hit.
            foreach (var counter in _counters)
            {
                counter.ReplaceStrongStrikesMade(counter.StrongStrikesMade + 1);
            }
        }
    }
}
