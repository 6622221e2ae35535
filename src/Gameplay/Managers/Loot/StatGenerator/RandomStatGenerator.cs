using System;
using CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;
using Random = UnityEngine.Random;

namespace Gameplay.Managers.Loot.StatGenerator
{
    /// <summary>
    /// A rule that spends part of an item's weight budget on a stat or effect. Generate returns the
    /// weight used, and 0 means nothing was added.
    /// </summary>
    public abstract class RandomStatGenerator
    {
        /// <summary>
        /// Must take the lowest value and be prepared to generate the stat.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public abstract float MinWeightRequired(Item item);
        
        public virtual bool Prepare(Item item)
        {
            return true;
        }

        /// <summary>
        /// Is should prepared and can generate this stat for specified item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="maxWeight"></param>
        /// <returns>Generated stat weight, or 0 if can't add</returns>
        public virtual float Generate(Item item, float maxWeight)
        {
            return 0;
        }

        protected virtual int Precise()
        {
            return 3;
        }
        
        /// <summary>
        /// Rounds to Precise() decimals, then adds to an existing value or creates the entry.
        /// Repeated calls therefore stack.
        /// </summary>
        protected void AddStat(Item item, StatsMain stat, float value)
        {
            // With the default 3 decimals, 0.12345 becomes 0.123.
            value = (float)Math.Round(value, Precise());

            if (item.Stats.ContainsKey(stat))
            {
                item.Stats[stat] += value;
            }
            else
            {
                item.Stats[stat] = value;
            }
        }

        /// <summary>
        /// Level and item-type gates are checked first, so they override any per-set chance.
        /// </summary>
        public StatGeneratedChance GeneratedWeight(Item item)
        {
            if (item.ItemLevel < MinItemLevelRequired() || !IsSuitableFor(item))
            {
                return StatGeneratedChance.None;
            }

            return StatChanceByArmorSetType(item.ArmorSetType);
        }
        
        public virtual StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return StatGeneratedChance.C;
        }

        public virtual bool IsSuitableFor(Item item)
        {
            return true;
        }

        protected virtual int MinItemLevelRequired()
        {
            return 0;
        }

        /// <summary>
        /// Is specified item already has have this stat with value
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public virtual bool ItemHasStat(Item item)
        {
            return false;
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
