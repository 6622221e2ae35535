/*
 * Ends the follow for every entity that is following the player, has reached its point and has a
 * following zone. For each one it clears the follow flag, deactivates the zone object and clears
 * the battle.
 */
using CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Common.Extensions;
using Entitas;

namespace CodeBase.Gameplay.Dungeon
{
    public class FollowReachedEndPointSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _reached;
        private readonly Assets.CodeBase.View.Controllers.Battle _battle;

        public FollowReachedEndPointSystem(GameContext game, Assets.CodeBase.View.Controllers.Battle battle)
        {
            _reached = game.GetGroup(GameMatcher.AllOf(GameMatcher.FollowingPlayer, GameMatcher.Reached, GameMatcher.FollowingZone));
            _battle = battle;
        }
        
        public override void Execute()
        {
            // A buffered copy is iterated because clearing isFollowingPlayer removes the entity
            // from the group mid-loop.
            foreach (GameEntity entity in _reached.GetEntities(Buffer))
            {
                entity.isFollowingPlayer = false;
                entity.FollowingZone.DeactivateGameObject();
                _battle.ClearBattle();
            }
        }
    }
}
