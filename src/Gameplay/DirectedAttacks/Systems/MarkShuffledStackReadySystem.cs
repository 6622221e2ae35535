/*
 * Each frame, flags a shuffle stack with StartShuffle once every attack named in its rounds has an
 * entity flagged MoveCompleted, meaning every spawned start has reached its starting position.
 * Once flagged, the stack leaves this system's group, so the check stops.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using System.Linq;
using Assets.Entitas;

namespace Gameplay.DirectedAttacks.Systems
{
    public class MarkShuffledStackReadySystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _shuffleRoundsStacks;
        private readonly GameContext _game;
        
        public MarkShuffledStackReadySystem(GameContext game)
        {
            _shuffleRoundsStacks = game.GetGroup(GameMatcher
                .AllOf(
                  GameMatcher.ShuffleRoundsStack)
                .NoneOf(
                    GameMatcher.StartShuffle));

            _game = game;
        }

        public override void Execute()
        {
            foreach (GameEntity shuffleRoundsStack in _shuffleRoundsStacks.GetEntities(Buffer))
            {
                var attacks = shuffleRoundsStack.ShuffleRoundsStack
                    .SelectMany(x => new[]
                    {
                        _game.GetEntityWithDirectedAttackId(x.Attack1Id),
                        _game.GetEntityWithDirectedAttackId(x.Attack2Id),
                    })
                    .ToList();
                
                // An id with no entity yet yields null, which the pattern rejects, so the stack
                // keeps waiting. An empty stack names no attacks, so All is true and it is flagged
                // at once.
                if (attacks.All(x => x is { isMoveCompleted: true }))
                    shuffleRoundsStack.isStartShuffle = true;
            }
        }
    }
}
