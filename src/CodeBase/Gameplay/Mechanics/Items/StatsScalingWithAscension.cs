/*
 * Extends the percentage scaling so that its grade steps up as the ascension level passes
 * thresholds given at construction. The grade is always derived from the starting grade and is
 * capped at the last Bonus value.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Mechanics;

namespace CodeBase.Gameplay.Mechanics.Items
{
    [Serializable]
    public class StatsScalingWithAscension : StatsScalingPercent
    {
        private readonly int[] _ascensionLevels;
        private readonly Bonus _baseBonus;
        private readonly Bonus _maxBonus;
        private readonly int _bonusesCount;

        public StatsScalingWithAscension(StatsMain stat, Bonus valueBonus, params int[] levels) : base(stat, valueBonus)
        {
            _baseBonus = valueBonus;
            _ascensionLevels = levels;
            _bonusesCount = Enum.GetNames(typeof(Bonus)).Length;
            // The cap is the value one below the number of Bonus names, which assumes Bonus values
            // run contiguously from 0.
            _maxBonus = (Bonus) (_bonusesCount - 1);
        }

        /// <summary>
        /// Scans the thresholds from last to first and uses the first one the level reaches; its
        /// index plus one is the grade increase. For example, levels {3, 6, 9} at level 7 match
        /// index 1 and raise the starting grade by 2. Below every threshold, ValueBonus is left as
        /// it was.
        /// </summary>
        public override void AscensionLevelUp(int level)
        {
            if (_ascensionLevels.IsNullOrEmpty())
                return;

            for (var i = _ascensionLevels.Length - 1; i >= 0; i--)
            {
                var ascensionLevel = _ascensionLevels[i];

                if (ascensionLevel <= level)
                {
                    ValueBonus = IncreaseBonus(i + 1);
                    return;
                }
            }
        }

        private Bonus IncreaseBonus(int inc)
        {
            // Steps the grade by integer value from the starting grade, not from the current one,
            // and clamps any result at or past the name count to _maxBonus.
            var bonus = (Bonus) ((int) _baseBonus + inc);
            return (int) bonus >= _bonusesCount ? _maxBonus : bonus;
        }
    }
}
