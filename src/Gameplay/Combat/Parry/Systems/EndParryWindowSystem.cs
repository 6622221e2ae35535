/*
 * Closes a parry window once its Delay is gone, and always destroys the window entity. The start
 * request it links to loses Parrying and is destroyed, unless another window linked to the same
 * request is still counting down. StartParryWindowSystem adds the Delay this system waits on.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;
using Gameplay.Components;

namespace Gameplay.Combat.Parry.Systems
{
    public class EndParryWindowSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _game;
        private readonly IGroup<GameEntity> _existingRequests;

        public EndParryWindowSystem(GameContext game) : base(game)
        {
            _game = game;
            _existingRequests = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.ParryWindow, 
                GameMatcher.Delay,
                GameMatcher.EntityLink));
        }

        /// <summary>
        /// Fires when an entity stops matching ParryWindow, EntityLink and Delay together. Filter
        /// keeps only entities that lost Delay, so an entity that lost one of the other components
        /// is ignored.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
            context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.ParryWindow, 
                GameMatcher.EntityLink, 
                GameMatcher.Delay)
                .Removed());

        protected override bool Filter(GameEntity entity) => 
            !entity.hasDelay;

        protected override void Execute(List<GameEntity> windows)
        {
            foreach (GameEntity windowEntity in windows)
            {
                GameEntity startParryRequest = _game.GetEntityWithId(windowEntity.entityLink.Id);
                // The linked start request stays parrying while any other window linked to it
                // still has a running Delay.
                bool linkedWindowRunning = false;
                // The closing window no longer has Delay, so it is never in this group and cannot
                // count itself as still running.
                foreach (GameEntity otherWindow in _existingRequests)
                {
                    if (otherWindow.entityLink.Id.Equals(windowEntity.entityLink.Id))
                    {
                        linkedWindowRunning = true;
                        break;
                    }
                }

                if (!linkedWindowRunning)
                {
                    startParryRequest?.With(x => x.isParrying = false);
                    startParryRequest.SafeDestroy();
                }

                windowEntity.Destroy();
            }
        }
    }
}
