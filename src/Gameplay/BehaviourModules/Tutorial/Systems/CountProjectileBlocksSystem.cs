/*
 * Counts neutralized projectiles for the projectile-block step. Each game entity that becomes both
 * Projectile and Neutralized raises ProjectileBlocksMade on every progress entity carrying that
 * counter.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountProjectileBlocksSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<TutorialEntity> _progresses;

        public CountProjectileBlocksSystem(GameContext game, TutorialContext tutorial) : base(game)
        {
            _progresses = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.ProjectileBlocksMade));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Projectile,
                GameMatcher.Neutralized).Added());

        /// <summary>
        /// Both flags are rechecked because the entity may have lost them between collection and
        /// execution.
        /// </summary>
        protected override bool Filter(GameEntity entity) => entity.isProjectile && entity.isNeutralized;

        protected override void Execute(List<GameEntity> entities)
        {
            // Unlike the other counters, this loops over the collected entities, so two
            // projectiles neutralized in one frame add two.
            foreach (GameEntity entity in entities)
            {
                IncreaseProjectileBlockMade();
            }
        }

        private void IncreaseProjectileBlockMade()
        {
            foreach (TutorialEntity progress in _progresses )
            {
                progress.ReplaceProjectileBlocksMade(progress.ProjectileBlocksMade + 1);
            }
        }
    }
}
