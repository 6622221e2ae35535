/*
 * Groups two dungeon systems: enemy packs following the hero, then ending a follow at its end
 * point.
 */
using Assets.CodeBase.Common;

namespace CodeBase.Gameplay.Dungeon
{
    public class DungeonFeature : Feature
    {
        public DungeonFeature(GameContext game)
        {
            Add(new PackFollowHeroSystem(game, Game.EnemyPack, Game.Hero));
            Add(new FollowReachedEndPointSystem(game, Game.Battle));
        }
    }
}
