/*
 * Holds an item's ascension level, durability counters and durability tables for each level.
 * LevelsData picks the table for the current level, capped at the last entry, and falls back to
 * the nearest lower level that has data. It returns null when there are no tables at all.
 */
using System;
using System.Collections.Generic;
using Common;
using Gameplay.Mechanics.Items;
using Sirenix.Utilities;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
    public class Ascension
    {
        [Range(1, 99)] public int Level = 1;
        [Range(1, 99)] public int MaxLevel = 1;

        public FloatValue BaseStatIncrease = new FloatValue(0.05f, 0.15f);

        public int MaxDurability = 1;
        public int Durability = 1;

        public int DurabilityStep = 1;
        public float DurabilityChance;

        public bool Durable;
        public bool Broken;
        public bool Golden;
        
        public List<AscensionDataForLevel> DurabilityDataPerItemLevel = new();

        public List<DurabilityData> LevelsData
        {
            get
            {
                if (DurabilityDataPerItemLevel.IsNullOrEmpty() == false)
                {
                    // Example: Level 5 with 3 entries gives index 2. If entry 2 has no data but
                    // entry 1 does, entry 1's list is returned.
                    return NotEmptyData(Math.Min(Level, DurabilityDataPerItemLevel.Count) - 1);
                }

                return null;
            }
        }
        
        private List<DurabilityData> NotEmptyData(int minLevel)
        {
            for (int i = minLevel; i >= 0; i--)
            {
                if (DurabilityDataPerItemLevel[i].DataForDurability is not null && DurabilityDataPerItemLevel[i].DataForDurability.Count > 0)
                {
                    return DurabilityDataPerItemLevel[i].DataForDurability;
                }
            }

            // Reached when no entry from minLevel down to 0 has data, so the result can be null or
            // empty.
            return DurabilityDataPerItemLevel[minLevel].DataForDurability;
        }

        public Ascension Clone(Item parent)
        {
            // MemberwiseClone copies fields shallowly, so the clone shares the
            // DurabilityDataPerItemLevel list with the original.
            return (Ascension) MemberwiseClone();
        }

        public override string ToString()
        {
            return $"Level {Level}/{MaxLevel}. " +
                    $"Dur: {Durability}/{MaxDurability} " +
                    $"(Step: {DurabilityStep}, Chance {DurabilityChance:0.00}";
        }
    }
}
