/*
 * A serializable scaling that yields a Bonus-grade fraction of one main stat's effective value.
 * The many subclasses only preset one Stat and grade pair each, covering Strength, Agility and
 * Intelligence at grades E through S. AscensionLevelUp is a no-op here, so these grades stay
 * fixed. StatsScalingWithAscension overrides it to move the grade.
 */
using System;
using CodeBase.Common.Extensions;
using Data.Stats;
using Mechanics;
using UnityEngine.Serialization;

namespace CodeBase.Gameplay.Mechanics.Items
{
    [Serializable]
    public class StatsScalingPercent : IStatsScaling
    {
        public StatsMain Stat;
        public Bonus ValueBonus;
        public BonusValues BonusValues = new BonusValues();

        /// <summary>
        /// The subclasses call this parameterless constructor implicitly and then set Stat and
        /// ValueBonus in their own bodies.
        /// </summary>
        public StatsScalingPercent()
        {
        }

        /// <summary>
        /// StatsScalingWithAscension chains through this overload to set the stat and the starting
        /// grade.
        /// </summary>
        public StatsScalingPercent(StatsMain stat, Bonus valueBonus)
        {
            Stat = stat;
            ValueBonus = valueBonus;
        }

        /// <summary>
        /// The fraction for ValueBonus times the stat's Effective value. For example, effective
        /// Strength 200 at grade C gives 0.0055 × 200 = 1.1, and at grade S gives 2.2.
        /// </summary>
        public virtual float Calculate(StatsData statsData) => BonusValues.Percent(ValueBonus) * statsData.Stats[Stat].Effective;

        /// <summary>
        /// Does nothing in this class, so Calculate keeps using the grade set at construction.
        /// </summary>
        public virtual void AscensionLevelUp(int level)
        {
            
        }
    }

    /// <summary>
    /// Strength series: with effective Strength 100, grade E yields 0.3 and grade S yields 1.1.
    /// </summary>
    public class DamageOnStrengthE : StatsScalingPercent
    {
        public DamageOnStrengthE()
        {
            Stat = StatsMain.Strength;
            ValueBonus = Bonus.E;
        }
    }

    public class DamageOnStrengthD : StatsScalingPercent
    {
        public DamageOnStrengthD()
        {
            Stat = StatsMain.Strength;
            ValueBonus = Bonus.D;
        }
    }

    public class DamageOnStrengthC : StatsScalingPercent
    {
        public DamageOnStrengthC()
        {
            Stat = StatsMain.Strength;
            ValueBonus = Bonus.C;
        }
    }

    public class DamageOnStrengthB : StatsScalingPercent
    {
        public DamageOnStrengthB()
        {
            Stat = StatsMain.Strength;
            ValueBonus = Bonus.B;
        }
    }

    public class DamageOnStrengthA : StatsScalingPercent
    {
        public DamageOnStrengthA()
        {
            Stat = StatsMain.Strength;
            ValueBonus = Bonus.A;
        }
    }

    public class DamageOnStrengthS : StatsScalingPercent
    {
        public DamageOnStrengthS()
        {
            Stat = StatsMain.Strength;
            ValueBonus = Bonus.S;
        }
    }
    
    /// <summary>
    /// Agility series: same grade fractions as the Strength series, applied to Agility's Effective
    /// value.
    /// </summary>
    public class DamageOnAgilityE : StatsScalingPercent
    {
        public DamageOnAgilityE()
        {
            Stat = StatsMain.Agility;
            ValueBonus = Bonus.E;
        }
    }

    public class DamageOnAgilityD : StatsScalingPercent
    {
        public DamageOnAgilityD()
        {
            Stat = StatsMain.Agility;
            ValueBonus = Bonus.D;
        }
    }

    public class DamageOnAgilityC : StatsScalingPercent
    {
        public DamageOnAgilityC()
        {
            Stat = StatsMain.Agility;
            ValueBonus = Bonus.C;
        }
    }

    public class DamageOnAgilityB : StatsScalingPercent
    {
        public DamageOnAgilityB()
        {
            Stat = StatsMain.Agility;
            ValueBonus = Bonus.B;
        }
    }

    public class DamageOnAgilityA : StatsScalingPercent
    {
        public DamageOnAgilityA()
        {
            Stat = StatsMain.Agility;
            ValueBonus = Bonus.A;
        }
    }

    public class DamageOnAgilityS : StatsScalingPercent
    {
        public DamageOnAgilityS()
        {
            Stat = StatsMain.Agility;
            ValueBonus = Bonus.S;
        }
    }
    
    /// <summary>
    /// Intelligence series: same grade fractions, applied to Intelligence's Effective value.
    /// </summary>
    public class DamageOnIntelligenceE : StatsScalingPercent
    {
        public DamageOnIntelligenceE()
        {
            Stat = StatsMain.Intelligence;
            ValueBonus = Bonus.E;
        }
    }

    public class DamageOnIntelligenceD : StatsScalingPercent
    {
        public DamageOnIntelligenceD()
        {
            Stat = StatsMain.Intelligence;
            ValueBonus = Bonus.D;
        }
    }

    public class DamageOnIntelligenceC : StatsScalingPercent
    {
        public DamageOnIntelligenceC()
        {
            Stat = StatsMain.Intelligence;
            ValueBonus = Bonus.C;
        }
    }

    public class DamageOnIntelligenceB : StatsScalingPercent
    {
        public DamageOnIntelligenceB()
        {
            Stat = StatsMain.Intelligence;
            ValueBonus = Bonus.B;
        }
    }

    public class DamageOnIntelligenceA : StatsScalingPercent
    {
        public DamageOnIntelligenceA()
        {
            Stat = StatsMain.Intelligence;
            ValueBonus = Bonus.A;
        }
    }

    public class DamageOnIntelligenceS : StatsScalingPercent
    {
        public DamageOnIntelligenceS()
        {
            Stat = StatsMain.Intelligence;
            ValueBonus = Bonus.S;
        }
    }
}
