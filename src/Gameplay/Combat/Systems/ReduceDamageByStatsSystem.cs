/*
 * Applies the target's defensive stats to every damage entity that has a world position, origin,
 * producer and target, on each execution. Pure damage bypasses reduction and only has
 * DamageAfterReductions set to the dealt value.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Data.Stats;
using Entitas;
using Mechanics;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Combat.Systems
{
    public class ReduceDamageByStatsSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _damages;

        public ReduceDamageByStatsSystem(GameContext game) =>
            _damages = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.DamageDealt,
                GameMatcher.WorldPosition,
                GameMatcher.Origin,
                GameMatcher.Producer,
                GameMatcher.Target));

        public void Execute()
        {
            foreach (GameEntity entity in _damages)
            {
                // Pure damage is copied unchanged, and Damage and DamageDealt are left as they
                // are.
                if (entity.isPure)
                    entity.ReplaceDamageAfterReductions(entity.DamageDealt);
                else
                {
                    float reducedValue = DamageReducedByTargetStats(entity.DamageDealt, entity.Target, entity.Producer, GetElement(entity));
                    // Damage, DamageDealt and DamageAfterReductions all receive the same reduced
                    // value, so later readers of any of them see the post-reduction amount.
                    entity.ReplaceDamage(reducedValue);
                    entity.ReplaceDamageDealt(reducedValue);
                    entity.ReplaceDamageAfterReductions(reducedValue);
                }
            }
        }

        private Element GetElement(GameEntity damage) =>
            damage.hasElement 
                ? damage.Element 
                : Element.Physical;

        private static float DamageReducedByTargetStats(float damageValue, IAffectable target, IAffectable producer, Element element)
        {
            Dictionary<StatsMain, StatValue> targetStats = target.MainStats;
            // Calculate.Damage is given the raw value, the element (Physical when none is set) and
            // the target's main stats.
            float reducedValue = Calculate.Damage(damageValue, element, targetStats);
            
            return reducedValue;
        }
    }
}
