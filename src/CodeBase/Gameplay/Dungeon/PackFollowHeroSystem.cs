/*
 * Each frame, places the enemy pack controller at the hero's world position plus the offset of a
 * following enemy-pack entity.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using Entitas;

namespace CodeBase.Gameplay.Dungeon
{
    public class PackFollowHeroSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _followingPacks;
        private readonly EnemyPackController _enemyPack;
        private readonly HeroController _heroController;

        public PackFollowHeroSystem(GameContext game, EnemyPackController enemyPack, HeroController heroController)
        {
            _followingPacks = game.GetGroup(GameMatcher.AllOf(GameMatcher.EnemyPack, GameMatcher.FollowingPlayer, GameMatcher.Offset));
            _enemyPack = enemyPack;
            _heroController = heroController;
        }
        
        public void Execute()
        {
            // Every matching entity moves the same single transform, so with several the last
            // one's offset wins, and with none the pack stays where it is.
            foreach (GameEntity following in _followingPacks)
            {
                _enemyPack.transform.position = _heroController.WorldPosition + following.Offset;
            }
        }
    }
}
