/*
 * Plans the visual shuffling of each newly added array. It picks random pairs of that array's
 * attack setups and records, for each pair, a round that swaps their current slots. Rounds go onto
 * a stack held by a new entity, and each setup's LastShuffledPosition ends at its final slot,
 * which DefineStartingPositionDirectedAttackSystem uses as its spawn point. The setup entities
 * must already exist, so this system runs after DirectedAttackArraySystem in the same frame.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using System.Collections.Generic;
using System.Linq;
using Gameplay.DirectedAttacks.Behaviors;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Systems
{
    public class SetupShuffleSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _attackSetups;
        
        public SetupShuffleSystem(GameContext game) : base(game)
        {
            _attackSetups = game.GetGroup(GameMatcher
                .AllOf(
                    GameMatcher.DirectedAttackSetup,
                    GameMatcher.WorldPosition,
                    GameMatcher.Producer));
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context
                .CreateCollector(GameMatcher
                    .AllOf(
                        GameMatcher.DirectedAttackArray,
                        GameMatcher.Producer)
                    .Added());

        protected override bool Filter(GameEntity entity) =>
            entity.hasDirectedAttackArray;

        protected override void Execute(List<GameEntity> arrays)
        {
            foreach (GameEntity array in arrays)
            {
                float delay = 0;
                Behaviors.Array.DirectedAttackArray arrayData = array.DirectedAttackArray;
                float roundDuration = arrayData.ShufflingRoundDuration;
                
                // MoveCompleted is set up front so that ShuffleDirectedAttackSystem can pop the
                // first round as soon as StartShuffle is set.
                GameEntity shuffleRoundsStackEntity = CreateEntity
                    .Empty()
                    .AddShuffleRoundsStack(new Stack<ShuffleRound>())
                    .With(x => x.isMoveCompleted = true)
                    .With(x => x.isExchangingDelays = arrayData.ExchangeDelays);

                // Takes only this array's own setups, not those of other arrays.
                GameEntity[] attacks = _attackSetups
                    .GetEntities()
                    .Where(x => x.Producer == array.Producer &&
                                arrayData.Attacks.Exists(a => a.Attack == x.DirectedAttackSetup))
                    .ToArray();

                // With a single attack, every round pairs that attack with itself, so its slot
                // never changes.
                for (int i = 0; i < arrayData.ShuffleCycles; i++)
                {
                    (int first, int second) = ExclusiveRandomTwo(attacks.Length);

                    GameEntity attack1 = attacks[first];
                    GameEntity attack2 = attacks[second];
                    
                    // Only the first pairing of a setup seeds its slot; later pairings continue
                    // from the swapped value.
                    TakeFinalStartPositionAsLastShuffled(attack1);
                    TakeFinalStartPositionAsLastShuffled(attack2);
                        
                    // Each round records both slots before the swap and then swaps them. Playing
                    // the stack, which pops the last-planned round first, therefore undoes the
                    // swaps. Example: one round swapping A at P and B at Q spawns A at Q and B at
                    // P, and playing that round moves A to P and B to Q.
                    ShuffleRound round = SetupShuffling(attack1, attack2, delay, roundDuration);

                    shuffleRoundsStackEntity.ShuffleRoundsStack.Push(round);

                    // The first round pushed gets zero delay and every later round gets
                    // ShufflingDelay. Because the stack plays last-in first, the zero-delay round
                    // is played last.
                    delay = arrayData.ShufflingDelay;
                }
            }
        }

        private static void TakeFinalStartPositionAsLastShuffled(GameEntity attack)
        {
            // The seed is the start setup's transform paired with its impact marker as the look-at
            // point.
            if (attack.hasLastShuffledPosition) return;
            
            attack.AddLastShuffledPosition(new DirectedAttackPointerPosition
            {
                Position = attack.DirectedAttackSetup.Start.transform.position,
                LookAtPoint = attack.DirectedAttackSetup.ImpactMarker.transform.position
            });
        }

        private static ShuffleRound SetupShuffling(GameEntity attack1, GameEntity attack2, float nextDelay, float shufflingRoundDuration)
        {
            DirectedAttackPointerPosition pointerPosition1 = attack1.LastShuffledPosition;
            DirectedAttackPointerPosition pointerPosition2 = attack2.LastShuffledPosition;
            
            ShuffleRound round = new ShuffleRound
            {
                Attack1Position = pointerPosition1,
                Attack2Position = pointerPosition2,
                Delay = nextDelay,
                Duration = shufflingRoundDuration,
                Attack1Id = attack1.PregeneratedDirectedAttackId,
                Attack2Id = attack2.PregeneratedDirectedAttackId,
            };

            attack1.ReplaceLastShuffledPosition(pointerPosition2);
            attack2.ReplaceLastShuffledPosition(pointerPosition1);
            
            return round;
        }

        /// <summary>
        /// Draws random indices (Unity's integer Range excludes the maximum) until the set holds
        /// two distinct ones. For example, range 3 drawing 2, 2, 0 gives the pair 2 and 0.
        /// </summary>
        private static (int first, int second) ExclusiveRandomTwo(int range)
        {
            // If we have less than 2 attacks it is already randomized
            if (range <= 1) return (0, 0);

            var uniqueAttacks = new HashSet<int>();

            do
                uniqueAttacks.Add(Random.Range(0, range));
            while (uniqueAttacks.Count < 2);

            return (first: uniqueAttacks.ElementAt(0), second: uniqueAttacks.ElementAt(1));
        }
    }
}
