/*
 * Builds the list of generators the loot code draws from. Effect-based generators come from a data
 * table and ranged or flag generators are created directly. The constructor merges both into
 * Generators and indexes the effect entries by EffectTypeId, so callers can ask whether an
 * effect's value is a percentage or negative.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using System.Linq;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class StatGeneratorsList
    {
        /// <summary>
        /// Exposed as one list of the base type, so callers treat effect generators and stat
        /// generators alike.
        /// </summary>
        public List<RandomStatGenerator> Generators { get; }

        /// <summary>
        /// Each entry configures one effect: its cost per value point, minimum, common-rarity
        /// maximum, growth per rarity step, per-slot Chances, item mask and optional level floor.
        /// Entries that leave out isNegative or MinItemLevel keep EffectGenerator's defaults.
        /// </summary>
        private readonly List<EffectGenerator> _effectGenerators = new()
        {
            new EffectGenerator
            {
                // EffectTypeId doubles as the key in _effectGeneratorsByType, so each id may
                // appear only once in this table.
                EffectTypeId = EffectTypeId.StaminaOnParry,
                ValueCost = 0.08f,
                ValueMin = 2,
                ValueMaxForCommon = 3,
                RarityStep = 2,
                isPercent = false,
                Chances = new[]{StatGeneratedChance.None, StatGeneratedChance.A, StatGeneratedChance.C },
                ItemTypeMask = 3,
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.HealByRiposteDamage,
                ValueCost = 0.1f,
                ValueMin = 1,
                ValueMaxForCommon = 3, 
                RarityStep = 3,
                isNegative = false,
                isPercent = true,
                Chances = new[] { StatGeneratedChance.None, StatGeneratedChance.B, StatGeneratedChance.None },
                ItemTypeMask = 6,
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.AllSpellCooldownChangeOnParry,
                ValueCost = 0.06f,
                ValueMin = 3,
                ValueMaxForCommon = 4, 
                RarityStep = 3,
                isNegative = true,
                isPercent = true,
                Chances = new[] { StatGeneratedChance.None, StatGeneratedChance.None, StatGeneratedChance.A },
                ItemTypeMask = 4
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.PercentageHealOnParry,
                ValueCost = 0.25f,
                ValueMin = 1,
                ValueMaxForCommon = 1, 
                RarityStep = 1,
                isPercent = false,
                Chances = new[] { StatGeneratedChance.None, StatGeneratedChance.None, StatGeneratedChance.B },
                ItemTypeMask = 3
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.RadianceBreakOnHit,
                ValueCost = 0.06f,
                ValueMin = 3,
                ValueMaxForCommon = 4, 
                RarityStep = 4,
                Chances = new[] { StatGeneratedChance.C, StatGeneratedChance.B, StatGeneratedChance.A },
                ItemTypeMask = 4
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.BloodBreakOnHit,
                ValueCost = 0.06f,
                ValueMin = 3,
                ValueMaxForCommon = 4, 
                RarityStep = 4,
                Chances = new[] { StatGeneratedChance.C, StatGeneratedChance.B, StatGeneratedChance.A },
                ItemTypeMask = 4
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.FireBreakOnHit,
                ValueCost = 0.06f,
                ValueMin = 3,
                ValueMaxForCommon = 4, 
                RarityStep = 4,
                Chances = new[] { StatGeneratedChance.C, StatGeneratedChance.B, StatGeneratedChance.A},
                ItemTypeMask = 4,
                MinItemLevel = 11
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.PoisonBreakOnHit,
                ValueCost = 0.06f,
                ValueMin = 3,
                ValueMaxForCommon = 4, 
                RarityStep = 4,
                Chances = new[] { StatGeneratedChance.C, StatGeneratedChance.B, StatGeneratedChance.A },
                ItemTypeMask = 4,
                MinItemLevel = 7
            },
            new EffectGenerator
            {
                EffectTypeId = EffectTypeId.IceBreakOnHit,
                ValueCost = 0.06f,
                ValueMin = 3,
                ValueMaxForCommon = 4, 
                RarityStep = 4,
                Chances = new[] { StatGeneratedChance.C, StatGeneratedChance.B, StatGeneratedChance.A },
                ItemTypeMask = 4,
                MinItemLevel = 15
            }
        };

        /// <summary>
        /// Instances here are shared for the list's lifetime. Ranged generators cache their point
        /// window on Prepare, so one instance's Prepare and Generate calls for an item should not
        /// interleave with calls for another item.
        /// </summary>
        private readonly List<RandomStatGenerator> _statGenerators = new()
        {
            new HpGenerator(),
            new HpRegenGenerator(),
            new MaxStaminaGenerator(),
            new StaminaRegenGenerator(),
            new ResistBloodGenerator(),
            new ResistRadianceGenerator(),
            new ResistFireGenerator(),
            new ResistIceGenerator(),
            new ResistPoisonGenerator(),
            new MinDamageStatGenerator(),
            new MaxDamageStatGenerator(),
            new ItemUpgradeChangeGenerator(),
            new RingUpgradeChangeGenerator(),
            new SpellPowerGenerator(),
            new RiposteDmgIncGenerator(),
            new StaminaRestorationDelayDecreaseGenerator(),
            new ElementalDotFlatCapGenerator(),
            new RingCdDecreaseGenerator()
        };

        public StatGeneratorsList()
        {
            // Capacity is preset to the combined count, so the two AddRange calls do not resize
            // the list.
            Generators = new List<RandomStatGenerator>(_effectGenerators.Count + _statGenerators.Count);
            // Effect generators are added first, so they precede the stat generators in any
            // in-order walk of Generators.
            Generators.AddRange(_effectGenerators);
            Generators.AddRange(_statGenerators);
            
            // Field initializers run before this body, so _effectGenerators is already filled
            // here. ToDictionary throws an ArgumentException if two entries share an EffectTypeId.
            _effectGeneratorsByType = _effectGenerators
                .ToDictionary(g => g.EffectTypeId, g => g);
        }

        public bool IsEffectPercent(EffectTypeId effectTypeId)
        {
            // The dictionary indexer throws KeyNotFoundException for an id missing from the table.
            // The ?. and ?? only cover a null entry stored under a known key.
            return _effectGeneratorsByType[effectTypeId]?.isPercent ?? false;
        }
        
        public bool IsEffectNegative(EffectTypeId effectTypeId)
        {
            // Follows the same lookup rules as IsEffectPercent: an unknown id throws, and an unset
            // isNegative reads as EffectGenerator's default.
            return _effectGeneratorsByType[effectTypeId]?.isNegative ?? false;
        }

        /// <summary>
        /// Filled only in the constructor from _effectGenerators and never changed afterwards.
        /// </summary>
        private readonly Dictionary<EffectTypeId, EffectGenerator> _effectGeneratorsByType;
    }
}
