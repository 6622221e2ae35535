/*
 * Plays a shuffle stack one round at a time. When a stack is flagged StartShuffle and
 * MoveCompleted, the flag is cleared, the top round is popped and both start objects move toward
 * that round's slots. MoveCompleted returns only when both moves finish, which lets the next round
 * play. A stack found empty on its turn is destroyed, so the entity outlives its last round by one
 * completed move.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.DirectedAttacks.Systems
{
    public class ShuffleDirectedAttackSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _shuffleRoundsStacks;
        private readonly GameContext _game;
        
        public ShuffleDirectedAttackSystem(GameContext game)
        {
            _shuffleRoundsStacks = game.GetGroup(GameMatcher
                .AllOf(
                    GameMatcher.ShuffleRoundsStack,
                    GameMatcher.StartShuffle,
                    GameMatcher.MoveCompleted));

            _game = game;
        }

        public override void Execute()
        {
            foreach (GameEntity shuffleRoundStack in _shuffleRoundsStacks.GetEntities(Buffer))
            {
                // Clearing the flag removes the stack from the group until the promise below
                // resolves, so rounds never overlap.
                shuffleRoundStack.isMoveCompleted = false;

                if (shuffleRoundStack.ShuffleRoundsStack.Count == 0)
                    shuffleRoundStack.Destroy();
                else
                {
                    ShuffleRound round = shuffleRoundStack.ShuffleRoundsStack.Pop();

                    // Both starts must already exist with game objects;
                    // MarkShuffledStackReadySystem lets the stack start only once they do.
                    Behaviors.DirectedAttackStart attack1Start = _game
                        .GetEntityWithDirectedAttackId(round.Attack1Id)
                        .GameObj
                        .GetComponent<Behaviors.DirectedAttackStart>();
                    
                    Behaviors.DirectedAttackStart attack2Start = _game
                        .GetEntityWithDirectedAttackId(round.Attack2Id)
                        .GameObj
                        .GetComponent<Behaviors.DirectedAttackStart>();

                    var promise1 =
                        attack1Start.MoveToPosition(
                            round.Attack1Position.Position,
                            round.Duration,
                            round.Delay,
                            true,
                            round.Attack1Position.LookAtPoint);
                    
                    var promise2 =
                        attack2Start.MoveToPosition(
                            round.Attack2Position.Position,
                            round.Duration,
                            round.Delay,
                            true,
                            round.Attack2Position.LookAtPoint);

                    // The RSG promise returned by All resolves only after both moves resolve,
                    // which restores the flag.
                    _ = RSG.Promise
                        .All(promise1, promise2)
                        .Then(() =>
                        {
                            shuffleRoundStack.isMoveCompleted = true;
                        });
                }
            }
        }
    }
}
