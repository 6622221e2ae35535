/*
 * Starts a parry window when a request gains ParryWindow together with EntityLink. The window
 * length becomes a Delay on the request, and the linked start request is marked Parrying. It stays
 * marked until EndParryWindowSystem sees that Delay removed.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;

namespace Gameplay.Combat.Parry.Systems
{
    public class StartParryWindowSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _game;

        public StartParryWindowSystem(GameContext game) : base(game)
        {
            _game = game;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
            context.CreateCollector(
                GameMatcher.AllOf(GameMatcher.ParryWindow, GameMatcher.EntityLink).Added());

        protected override bool Filter(GameEntity entity) => 
            entity.hasParryWindow;

        protected override void Execute(List<GameEntity> windowRequests)
        {
            foreach (GameEntity windowRequest in windowRequests)
            {
                windowRequest.AddDelay(windowRequest.ParryWindow);
                // If the linked entity no longer exists, only the Delay is added.
                GameEntity startParryRequest = _game.GetEntityWithId(windowRequest.entityLink.Id);
                startParryRequest?.With(x => x.isParrying = true);
            }
        }
    }
}
