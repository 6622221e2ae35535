/*
 * Rolls random stats for an item from a weight budget. Randomize skips items with fixed stats or
 * no stats, capes and rings. It draws a budget from rarity and level, picks a subset of
 * generators, gives each one its minimum, spends the rest in random draws, then rounds damage.
 * GetWeight and GetSuitableGens are virtual so a subclass can change the budget or the chosen
 * generators, using AddNewStats and AddExistingStats as building blocks.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Common.Extensions;
using Mechanics;
using UnityEngine;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class WeightedStatGenerator : IStatsRandomizer
    {
        protected readonly List<RandomStatGenerator> Generators;

        /// <summary>
        /// GetSuitableGens returns _result itself, so its contents last only until the next call.
        /// </summary>
        private readonly List<RandomStatGenerator> _cache = new List<RandomStatGenerator>(20);
        private readonly List<RandomStatGenerator> _result = new List<RandomStatGenerator>(20);

        public WeightedStatGenerator()
        {
            Generators = new StatGeneratorsList().Generators;
        }

        public void Randomize(Item item)
        {
            if (item.FixedStats || item.Stats == null || item.ItemType == ItemType.Cape || item.IsRing()) return;

            var weight = GetWeight(item);
            LogInfo(item.Name + " weight = {0}", weight);
            RandomizeWithWeight(item, weight);
            RoundStats(item);
        }

        private void RoundStats(Item item)
        {
            RoundOneStat(StatsMain.MinDamage, item);
            RoundOneStat(StatsMain.MaxDamage, item);
        }

        private void RoundOneStat(StatsMain stat, Item item)
        {
            if (item.Stats.ContainsKey(stat))
            {
                item.Stats[stat] = Mathf.Round(item.Stats[stat]);
            }
        }

        /// <summary>
        /// The minimum spends come out of the budget first and can push it below zero, which skips
        /// the loop. A generator that spends less than float.Epsilon is dropped, so the loop ends
        /// when the budget is used up or no generator can spend.
        /// </summary>
        private void RandomizeWithWeight(Item item, float weight)
        {
            var suitableGens = GetSuitableGens(item, weight);
            foreach (var randomStatGenerator in suitableGens) LogInfo("gen: {0}", randomStatGenerator);
            if (suitableGens.Count == 0) return;
            weight -= AddMinStatAndReturnWeightSpent(item, suitableGens);

            while (weight > float.Epsilon && suitableGens.Count > 0)
            {
                var idx = Random.Range(0, suitableGens.Count);
                var spend = suitableGens[idx].Generate(item, weight);
                LogInfo("spend :" + suitableGens[idx] + " {0}", spend);
                if (spend < float.Epsilon)
                {
                    suitableGens.RemoveAt(idx);
                    continue;
                }

                weight -= spend;
            }
        }

        private float AddMinStatAndReturnWeightSpent(Item item, List<RandomStatGenerator> generators)
        {
            float weight = 0;
            foreach (var generator in generators)
            {
                var spend = generator.Generate(item, generator.MinWeightRequired(item));
                LogInfo("min spend :" + generator + " {0}", spend);
                weight += spend;
            }

            return weight;
        }

        protected virtual float GetWeight(Item item)
        {
            // Levels below 2 use 1; from level 2 the multiplier is 0.8 + 0.1 * level, so level 2
            // gives 1.0 and level 5 gives 1.3.
            var levelMul = item.ItemLevel < 2 ? 1 : 0.8f + item.ItemLevel * 0.1f;
            return GetWeightByRarity(item.ItemRarity) * levelMul;
        }

        private float GetWeightByRarity(ItemRarity rarity)
        {
            switch (rarity)
            {
                case ItemRarity.Common : return Random.Range(0f, 0.2f);
                case ItemRarity.Magical: return Random.Range(0.25f, 0.5f);
                case ItemRarity.Rare:    return Random.Range(0.55f, 0.8f);
                // Any rarity other than the three named gets the highest band.
                default:                 return Random.Range(0.85f, 1.2f);
            }
        }

        protected int StatsToAddCount(Item item)
        {
            switch (item.ItemRarity)
            {
                // Integer Random.Range excludes the maximum: Common adds 0 or 1 stat, Magical 1–2,
                // Rare 2–3, and any other rarity 3–4.
                case ItemRarity.Common : return Random.Range(0, 2);
                case ItemRarity.Magical: return Random.Range(1, 3);
                case ItemRarity.Rare:    return Random.Range(2, 4);
                default:                    return Random.Range(3, 5);
            }
        }

        /// <summary>
        /// A count of zero, which Common items roll half the time, returns an empty list and leaves
        /// the stats untouched. Otherwise each generator enters the cache with its GeneratedWeight
        /// for this item cut to an int.
        /// </summary>
        protected virtual List<RandomStatGenerator> GetSuitableGens(Item item, float weight)
        {
            _cache.Clear();
            _result.Clear();
            var count = StatsToAddCount(item);
            if (count == 0) return _result;
            foreach (var generator in Generators)
            {
                var weightLevel = generator.GeneratedWeight(item);
                _cache.Add(generator, (int) weightLevel);
            }

            AddNewStats(item, _cache, _result, count, weight);
            return _result;
        }

        /// <summary>
        /// Draws at random until count generators are accepted or the cache runs out. A draw is
        /// accepted only if Prepare succeeds and its minimum weight is below the budget, and it
        /// leaves the cache either way, so no generator is tried twice.
        /// </summary>
        protected void AddNewStats(Item item, List<RandomStatGenerator> cache, List<RandomStatGenerator> result, int count, float weight)
        {
            while (cache.Count > 0 && result.Count < count)
            {
                var gen = cache.PickRandom();
                if (gen.Prepare(item) && gen.MinWeightRequired(item) < weight) result.Add(gen);
                cache.RemoveAll(gen);
            }
        }

        /// <summary>
        /// Moves each generator whose stat the item already has and that Prepare accepts; walking
        /// backward keeps RemoveAt from skipping entries.
        /// </summary>
        protected void AddExistingStats(Item item, List<RandomStatGenerator> cache, List<RandomStatGenerator> result)
        {
            for (var i = cache.Count - 1; i >= 0; i--)
            {
                if (cache[i].ItemHasStat(item) && cache[i].Prepare(item))
                {
                    result.Add(cache[i]);
                    cache.RemoveAt(i);
                }
            }
        }

        private void LogInfo(string text, object value)
        {
        }
    }
}
