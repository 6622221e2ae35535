/*
 * Gives each parry start request a window length divided by the current spam factor. A request is
 * destroyed instead when the factor is above CriticalSpamFactor.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Combat.Parry.Systems
{
    public class SetParryWindowSystem : BufferedExecuteSystem<GameEntity>
    {
        public const int CriticalSpamFactor = 3;
        private readonly GameContext _game;
        private readonly IGroup<GameEntity> _requests;
        private readonly IGroup<GameEntity> _parryAttributes;

        public SetParryWindowSystem(GameContext game)
        {
            _parryAttributes = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.ParryAttributes, 
                GameMatcher.ParrySpamFactor, 
                GameMatcher.ParryWindow));

            // A request that already has ParryWindow drops out of this group, so each request is
            // sized only once.
            _requests = game.GetGroup(GameMatcher
                .AllOf(
                    GameMatcher.StartParryRequest,
                    GameMatcher.EntityLink)
                .NoneOf(
                    GameMatcher.ParryWindow));
        }

        public override void Execute()
        {
            foreach (GameEntity request in _requests.GetEntities(Buffer))
            foreach (GameEntity parryAttributes in _parryAttributes)
            {
                float spamFactor = parryAttributes.ParrySpamFactor;
                // For example, a base window of 0.3 s with factor 2 gives 0.15 s, and factor 3
                // still gives 0.1 s. A factor of 3.5 destroys the request.
                if (spamFactor <= CriticalSpamFactor)
                    request.AddParryWindow(parryAttributes.ParryWindow / spamFactor);
                else
                    request.Destroy();
            }
        }
    }
}
