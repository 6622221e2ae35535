/*
 * When an array entity with a producer is added and its data asks for randomization, permutes the
 * essences carried by its attack slots. Essences are snapshotted, ordered by random keys, then
 * copied back slot by slot, so the slot order stays fixed while the slots' contents are shuffled.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using System.Collections.Generic;
using System.Linq;
using Gameplay.DirectedAttacks.Behaviors;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Systems
{
    public class RandomizeDirectedAttackArraySystem : ReactiveSystem<GameEntity>
    {
        public RandomizeDirectedAttackArraySystem(GameContext game) : base(game) { }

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
                if (array.DirectedAttackArray.Randomize)
                    RandomizeAttacksOrder(array.DirectedAttackArray);
            }
        }

        private static void RandomizeAttacksOrder(Behaviors.Array.DirectedAttackArray array)
        {
            // Taking the snapshot before any copying ensures no slot reads an essence that has
            // already been overwritten.
            List<DirectedAttackEssenceData> essence = array.Attacks
                .Select(setup => new DirectedAttackEssenceData(setup.Attack))
                .OrderBy(x => Random.value)
                .ToList();

            // CopyEssence also receives ExchangeDelays, the same flag that the shuffle stack
            // entity records.
            for (int i = 0; i < essence.Count; i++)
                array.Attacks[i].Attack.CopyEssence(essence[i], array.ExchangeDelays);
        }
    }
}
