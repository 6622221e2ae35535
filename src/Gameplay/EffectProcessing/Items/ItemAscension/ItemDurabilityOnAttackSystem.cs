/*
 * Collects game entities that have both a damage-dealt and a target component and writes each one
 * to the Unity console. It changes no durability or item state.
 */
using System.Collections.Generic;

using Entitas;

using UnityEngine;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class ItemDurabilityOnAttackSystem : ReactiveSystem<GameEntity>
    {
        public ItemDurabilityOnAttackSystem(IContext<GameEntity> context) : base(context)
        { }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.DamageDealt, GameMatcher.Target));
        }

        protected override bool Filter(GameEntity entity)
        {
            // Accepting every entity means ones that lost either component after being collected
            // are still logged.
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                Debug.Log(entity);
            }
        }
    }
}
