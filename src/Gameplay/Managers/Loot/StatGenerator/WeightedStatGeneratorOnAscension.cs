/*
 * Rolls ascension stats with a small rarity-only budget that ignores level and favours stats the
 * item already has. If those existing stats are all main ones (armor, minimum or maximum damage),
 * one new stat is drawn from the remaining generators instead. Otherwise the main stats are
 * dropped, so only existing extra stats grow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class WeightedStatGeneratorOnAscension : WeightedStatGenerator
    {
        private static readonly HashSet<Type> StatsMains = new HashSet<Type>
        {
            typeof(ArmorGenerator),
            typeof(MinDamageStatGenerator),
            typeof(MaxDamageStatGenerator)
        };

        protected override List<RandomStatGenerator> GetSuitableGens(Item item, float weight)
        {
            // Works on a copy so removals leave the shared Generators list intact.
            var sourceList = new List<RandomStatGenerator>(Generators);
            var fixedList = new List<RandomStatGenerator>();
            AddExistingStats(item, sourceList, fixedList);
            // All on an empty list is true, so an item with no matching stats also gets one new
            // stat.
            if (HasOnlyMainStats(fixedList))
            {
                fixedList.Clear();
                AddNewStats(item, sourceList, fixedList, 1, weight);
            }
            else
            {
                RemoveMainStat(fixedList);
            }

            return fixedList;
        }

        private void RemoveExtraStats(List<RandomStatGenerator> gens)
        {
            gens.RemoveWhere(g => !StatsMains.Contains(g.GetType()));
        }

        private void RemoveMainStat(List<RandomStatGenerator> gens)
        {
            gens.RemoveWhere(g => StatsMains.Contains(g.GetType()));
        }

        private bool HasOnlyMainStats(List<RandomStatGenerator> gens)
        {
            return gens.All(g => StatsMains.Contains(g.GetType()));
        }

        protected override float GetWeight(Item item)
        {
            switch (item.ItemRarity)
            {
                case ItemRarity.Common :  return Random.Range(0.1f, 0.15f);
                case ItemRarity.Magical:  return Random.Range(0.1f, 0.25f);
                case ItemRarity.Rare:     return Random.Range(0.2f, 0.3f);
                default:                  return Random.Range(0.3f, 0.4f);
            }
        }
    }
}
