/*
 * Shared logic for stats rolled as a whole number of points. Prepare caches a minimum and a
 * maximum for the item. Each Generate call then spends weight on a roll inside that window and
 * shrinks it, so repeated calls after one Prepare never exceed the prepared cap. Subclasses supply
 * the price per point, the bounds, the target stat and the way points are written.
 */
using CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;
using UnityEngine;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public abstract class RangedStatGenerator : RandomStatGenerator
    {
        /// <summary>
        /// These are the point window still available since the last Prepare. They are truncated to
        /// whole numbers.
        /// </summary>
        private int _maxValue;
        private int _minValue;

        protected abstract float WeightPrice();

        protected abstract float MinValue();
        
        protected abstract float MaxValue(Item item);
        
        protected abstract void AddValue(Item item, float value);
        public abstract StatsMain GetStat();

        public override bool Prepare(Item item)
        {
            _minValue = (int)MinValue();
            _maxValue = (int)MaxValue(item);

            return true;
        }

        public override float Generate(Item item, float maxWeight)
        {
            // Turns the budget into affordable whole points. 0.3 weight at 0.048 per point gives
            // 6.
            var maxStatsAmount = (int)(maxWeight / WeightPrice());
            if (_minValue > maxStatsAmount)
            {
                return 0;
            }

            // Unity's integer Random.Range excludes its upper bound, so the +1 makes the cap
            // reachable. The roll is then clipped to what the budget affords.
            var statsToAdd = Mathf.Min(Random.Range(_minValue, _maxValue + 1), maxStatsAmount);

            // The roll is always at least the minimum, so the minimum drops to 0 after the first
            // successful call. Later calls may add as few as zero points, until the maximum is
            // used up.
            _minValue -= Mathf.Min(_minValue, statsToAdd);
            _maxValue -= statsToAdd;

            AddValue(item, statsToAdd);

            // Returns the weight actually spent: 5 points at 0.048 cost 0.24.
            return statsToAdd * WeightPrice();
        }

        public override bool ItemHasStat(Item item)
        {
            return item.Stats != null && item.Stats.TryGetValue(GetStat(), out var stat) && stat > float.Epsilon;
        }
        
        public override float MinWeightRequired(Item item)
        {
            return MinValue() * WeightPrice();
        }

        /**
         * Calculate weight required for at least one increase in item
         */
        protected float MinWeightRequiredForOneIncrease(Item item)
        {
            var stat = item.Stats.SafeValue(GetStat(), 0f);
            
            if (stat < float.Epsilon)
            {
                return MinValue() * WeightPrice();
            }

            // This finds the smallest percentage p for which stat * p / 100 reaches 0.51, with
            // MinValue as the floor. For a stat of 10, p is 5.1, which costs 5.1 * 0.048 = 0.2448
            // at MaxDamage's price.
            return Mathf.Max(0.51f / stat * 100f, MinValue()) * WeightPrice();
        }
    }
}
