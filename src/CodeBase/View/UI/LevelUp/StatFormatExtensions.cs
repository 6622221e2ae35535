/*
 * Turns a raw stat value into display text for that stat: whole numbers, per-second rates,
 * seconds, or percentages from fractions.
 */
using Mechanics;
using Data.Stats;

namespace CodeBase.View.UI.LevelUp
{
    public static class StatFormatExtensions
    {
        public static string FormatFor(this float value, StatsMain stat)
        {
            switch (stat)
            {
                case StatsMain.MaxHp:
                    return $"{value:0}";
                case StatsMain.MaxStamina:
                    return $"{value:0}";
                case StatsMain.StaminaRegenFreq:
                    return $"{value:0}/s";
                case StatsMain.HPRegen:
                    // One decimal place is kept, so 3 shows as "3.0/s".
                    return $"{value:0.0}/s";
                case StatsMain.StaminaRegenDelay:
                    return $"{value:0} s";
                case StatsMain.Armor:
                    return $"{value:0}";
                case StatsMain.SpellPower:
                    // Treated as a multiplier above 1, so 1.25 shows as "+25%".
                    return $"+{(value - 1) * 100:0}%";
                case StatsMain.RingUpgradeChance:
                    // A fraction shown as a bonus, so 0.05 shows as "+5%".
                    return $"+{(value * 100):0}%";
                case StatsMain.ElementalResist:
                    // Resistances show as plain percentages, so 0.3 gives "30%".
                    return $"{(value * 100):0}%";
                case StatsMain.ResistBlood:
                    return $"{(value * 100):0}%";
                case StatsMain.ResistRadiance:
                    return $"{(value * 100):0}%";
                case StatsMain.ResistFire:
                    return $"{(value * 100):0}%";
                case StatsMain.ResistIce:
                    return $"{(value * 100):0}%";
                case StatsMain.ResistPoison:
                    return $"{(value * 100):0}%";
                default:
                    // Every other stat prints its plain value.
                    return $"{value}";
            }
        }
    }
}
