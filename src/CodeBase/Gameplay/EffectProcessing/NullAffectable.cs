/*
 * Lazily created singleton IAffectable that stands in for an empty target. It reports itself alive
 * at full health and exposes default stats with a maximum stamina of 666. Every command logs an
 * error instead of acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Abstract;
using Data.Stats;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.EffectProcessing
{
    public class NullAffectable : IAffectable
    {
        private static NullAffectable _instance;
        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        public static NullAffectable Instance => _instance ?? (_instance = new NullAffectable());
        
        /// <summary>
        /// Returns a fresh Guid on every read, so two reads give different ids.
        /// </summary>
        public Guid Id => Guid.NewGuid();
        public int Level { get; }
        public string Name { get; }
        public State State { get; }
        /// <summary>
        /// The empty appearance is built on first access and then reused.
        /// </summary>
        public IAppearance Appearance => _emptyAppearance ?? (_emptyAppearance = new EmptyAppearance());
        public Dictionary<StatsMain, StatValue> MainStats { get; }
        public event Action<TakenDamage> DamageTaken;

        private EmptyAppearance _emptyAppearance;

        private NullAffectable()
        {
            // Fills a default StatValue for every StatsMain member, so lookups such as MaxHp never
            // miss.
            MainStats = Enum.GetValues(typeof(StatsMain)).Cast<StatsMain>().ToDictionary(x => x, x => new StatValue());
            // MaxStamina is then overridden with 666, matching the Stamina property.
            MainStats[StatsMain.MaxStamina] = new StatValue(666);
        }

        public float Rage { get; set; }
        public Substance Substance { get; }
        public Toughness Toughness { get; }
        public bool IsDead => false;
        public float CurrentHpPercentage => 1;
        public StatValue MaxHp => MainStats[StatsMain.MaxHp];
        /// <summary>
        /// Current HP is the base of the default MaxHp stat, in line with the fixed full-health
        /// percentage.
        /// </summary>
        public float CurrentHp => MainStats[StatsMain.MaxHp].Base;
        public float Stamina => 666;
        public StatValue MaxStamina => MainStats[StatsMain.MaxStamina];

        public void Interrupt() => Debug.LogError("Trying to do something with Empty Target. This is wrong.");
        public void StopSimpleAttacks() => Debug.LogError("Trying to do something with Empty Target. This is wrong.");
        public void ModifyCurrentHp(float value) => Debug.LogError("Trying to do something with Empty Target. This is wrong.");
        public void ModifyMana(float value) => Debug.LogError("Trying to do something with Empty Target. This is wrong.");
        public void ModifyStamina(float value) => Debug.LogError("Trying to do something with Empty Target. This is wrong.");
        /// <summary>
        /// Deals nothing and reports 0 damage after logging the error.
        /// </summary>
        public float ApplyDamage(PerformedDamage performedDamage)
        {
            Debug.LogError("Trying to do something with Empty Target. This is wrong.");
            return 0;
        }
        public float CalculateDamage() => 0;
        public void Kill() => Debug.LogError("Trying to do something with Empty Target. This is wrong.");
    }
}
