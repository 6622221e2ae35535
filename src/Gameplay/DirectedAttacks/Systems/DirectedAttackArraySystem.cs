/*
 * Expands each newly added array entity that has a producer into one attack setup entity per
 * listed attack. Delays accumulate along the list, so each setup waits for the sum of its own
 * delay and all earlier ones. Each setup gets a fresh pregenerated id, which later becomes the
 * spawned start's DirectedAttackId and lets the shuffle systems find it.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.Identifiers;
using System.Collections.Generic;

namespace Gameplay.DirectedAttacks.Systems
{
    public class DirectedAttackArraySystem : ReactiveSystem<GameEntity>
    {
        public DirectedAttackArraySystem(GameContext game) : base(game) { }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context
                .CreateCollector(GameMatcher
                    .AllOf(
                        GameMatcher.DirectedAttackArray,
                        GameMatcher.Producer)
                    .Added());

        /// <summary>
        /// Entities that lost the array component before the collector was processed are skipped.
        /// </summary>
        protected override bool Filter(GameEntity entity) =>
            entity.hasDirectedAttackArray;

        protected override void Execute(List<GameEntity> arrays)
        {
            foreach (GameEntity array in arrays)
            { 
                float delay = 0;
                
                foreach (Behaviors.Array.ArrayAttack attack in array.DirectedAttackArray.Attacks)
                {
                    // Running total: attack delays 0.5, 0.2 and 1 give setups delays of 0.5, 0.7
                    // and 1.7.
                    delay += attack.Delay;

                    _ = (array.isBossDependant
                            ? CreateEntity.AsBossDependant(array.Affectable)
                            : CreateEntity.Empty())
                        .AddProducer(array.Producer)
                        .Do(x =>
                        {
                            // Runs only for boss-dependant arrays and makes the array's producer
                            // the setup's Affectable.
                            x.ReplaceAffectable(array.Producer);
                        }, array.isBossDependant)
                        .AddDirectedAttackSetup(attack.Attack)
                        .AddWorldPosition(attack.Attack.transform.position)
                        .AddDelay(delay)
                        .AddPregeneratedDirectedAttackId(Assets.CodeBase.Common.Game.Identifiers.Next(Identity.DirectedAttack))
                        .With(
                            x =>
                            {
                                x.isBossDependant = array.isBossDependant;
                            });
                }
            }
        }
    }
}
