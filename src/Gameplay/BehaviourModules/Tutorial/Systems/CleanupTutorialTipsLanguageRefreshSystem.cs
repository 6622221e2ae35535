/*
 * Removes TutorialTipsLanguageRefresh marker entities from both the game and the tutorial context
 * during cleanup, so no marker outlives the cleanup pass that follows it.
 */
using System.Collections.Generic;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CleanupTutorialTipsLanguageRefreshSystem : BufferedCleanupSystem<TutorialEntity>
    {
        private readonly IGroup<GameEntity> _gameTutorialRefreshes;
        private readonly IGroup<TutorialEntity> _refreshes;
        /// <summary>
        /// A separate list for game entities, since the inherited Buffer is filled from a tutorial
        /// group and so holds tutorial entities.
        /// </summary>
        private readonly List<GameEntity> _buffer;

        public CleanupTutorialTipsLanguageRefreshSystem(TutorialContext tutorial, GameContext game)
        {
            _gameTutorialRefreshes =
                game.GetGroup(GameMatcher.AllOf(GameMatcher.TutorialTipsLanguageRefresh));
            _refreshes = tutorial.GetGroup(TutorialMatcher.AllOf(TutorialMatcher.TutorialTipsLanguageRefresh));
            _buffer = new();
        }

        protected override void Cleanup()
        {
            // Entities are copied into the buffer first because Destroy removes them from the
            // group being walked.
            foreach (GameEntity entity in _gameTutorialRefreshes.GetEntities(_buffer))
            {
                entity.Destroy();
            }

            foreach (TutorialEntity entity in _refreshes.GetEntities(Buffer))
            {
                entity.Destroy();
            }
        }
    }
}
