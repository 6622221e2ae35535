/*
 * Derives secondary stat bases from primary stats. For each primary profile, the amount a primary
 * stat sits above its baseline is run through every coefficient of that profile. The resulting
 * contributions are summed into _cachedChanges and then written, together with the baseline base,
 * into the caller's dictionary in place. Calculate and RecalculateSecondaryStats do the same work;
 * the latter also returns the dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using CodeBase.Common.Extensions;
using CodeBase.StaticData.Data;
using Data.Stats;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Mechanics
{
    public class SecondaryStatsCalculator
    {
        private readonly StatsData _base;
        private readonly PrimaryStatsConfig _primaryStatsConfig;
        /// <summary>
        /// Cleared at the start of each calculation; Changes exposes it as it stood after the last
        /// run.
        /// </summary>
        private readonly Dictionary<StatsMain, StatValue> _cachedChanges;

        public SecondaryStatsCalculator(PrimaryStatsConfig primaryStatsConfig, StatsData baseStatsData)
        {
            _primaryStatsConfig = primaryStatsConfig;
            _base = baseStatsData;
            _cachedChanges = new();
        }

        public void Calculate(Dictionary<StatsMain, StatValue> stats)
        {
            _cachedChanges.Clear();
            SummarizeChanges(stats);
            ApplyChanges(stats);
        }

        public Dictionary<StatsMain, StatValue> RecalculateSecondaryStats(Dictionary<StatsMain, StatValue> stats)
        {
            _cachedChanges.Clear();
            SummarizeChanges(stats);
            ApplyChanges(stats);
            return stats;
        }

        private void ApplyChanges(Dictionary<StatsMain, StatValue> stats)
        {
            foreach (var change in _cachedChanges)
            {
                var stat = change.Key;
                // The summed contribution gets the baseline base added and then replaces the
                // stat's base; it is not added to the existing base. For example, baseline Health
                // 50 plus contributions of 30 gives 80.
                change.Value.Base += _base.Stats.SafeBase(stat);
                if (stats.ContainsKey(stat))
                    stats[stat].Base = change.Value.Base;
                else
                    stats[stat] = new StatValue(change.Value.Base);
            }
        }

        private void SummarizeChanges(Dictionary<StatsMain, StatValue> stats)
        {
            foreach (var profile in _primaryStatsConfig.primaryStatProfiles)
            {
                // Counts only points above the baseline: Strength base 15 over a baseline of 10
                // gives 5.
                var primaryStatCount = stats.SafeBase(profile.PrimaryStat) - _base.Stats.SafeBase(profile.PrimaryStat);
                AddSecondaryStats(profile, primaryStatCount, _cachedChanges);
            }
        }

        private void AddSecondaryStats(PrimaryStatProfile profile, float count,
            Dictionary<StatsMain, StatValue> changes)
        {
            if (profile == null) 
                return;

            foreach (var statCoefficient in profile.StatCoefficients)
                changes.IncrementBase(statCoefficient.Stat, CalculateSecondaryStat(statCoefficient, count));
        }

        public static float CalculateSecondaryStat(StatCoefficient statCoefficient, float primaryStatValue)
        {
            // The logarithmic curve is used when a log base is set and the primary value is at
            // least 1: (log_b(v) + 1) × StatValue. For example, base 2 and v = 8 gives 4 ×
            // StatValue, and v = 1 gives StatValue.
            if (statCoefficient.LogarithmBase == 0 || primaryStatValue < 1)
                return CalculateSecondaryStatByPow(statCoefficient.Coefficient, primaryStatValue,
                    statCoefficient.StatValue);
            return (Mathf.Log(primaryStatValue, statCoefficient.LogarithmBase) + 1) * statCoefficient.StatValue;
        }

        public Dictionary<StatsMain, StatValue> Changes() => _cachedChanges;

        /// <summary>
        /// Sums the changes for each profile's primary stat. LevelUpService treats this total as
        /// the number of levels gained.
        /// </summary>
        public float PrimaryStatSum(Dictionary<StatsMain, float> statChanges) =>
            _primaryStatsConfig.primaryStatProfiles.Sum(profile => statChanges.SafeValue(profile.PrimaryStat));

        /// <summary>
        /// Computes statMultiplier × (b^2 + b^3 + … + b^(n+1)) in closed form. For example, b = 2
        /// and n = 3 gives (32 − 4) / 1 = 28 = 4 + 8 + 16. When b is 1, the linear form avoids
        /// division by zero, and level 0 yields 0.
        /// </summary>
        private static float CalculateSecondaryStatByPow(float powBase, float level, float statMultiplier)
        {
            if (Mathf.Abs(powBase - 1) <= float.Epsilon)
                return statMultiplier * level;
            float numerator = Mathf.Pow(powBase, level + 2) - powBase * powBase;
            float denominator = powBase - 1;
            var statPower = numerator / denominator;
            return statMultiplier * statPower;
        }
    }
}
