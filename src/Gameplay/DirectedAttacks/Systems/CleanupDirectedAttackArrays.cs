/*
 * At cleanup, destroys every array entity and every attack setup entity that no longer carries
 * Delay. Each array is therefore expanded only in the frame it was added. Each setup is consumed
 * in the frame its delay ends, because the execute systems earlier in that frame have already
 * positioned and spawned it.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.DirectedAttacks.Systems
{
    public class CleanupDirectedAttackArrays : BufferedCleanupSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _arrays, _attackSetups;
        
        public CleanupDirectedAttackArrays(GameContext game)
        {
            _arrays = game.GetGroup(GameMatcher.DirectedAttackArray);
            
            _attackSetups = game.GetGroup(GameMatcher
                .AllOf(
                    GameMatcher.DirectedAttackSetup,
                    GameMatcher.WorldPosition,
                    GameMatcher.Producer)
                .NoneOf(
                    GameMatcher.Delay));
        }

        protected override void Cleanup()
        {
            foreach (GameEntity array in _arrays.GetEntities(Buffer))
                array.Destroy();

            // Setups whose producer has no appearance are destroyed here too, even though no start
            // object was spawned for them.
            foreach (GameEntity attack in _attackSetups.GetEntities(Buffer))
                attack.Destroy();
        }
    }
}
