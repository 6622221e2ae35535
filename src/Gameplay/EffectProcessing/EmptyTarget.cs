/*
 * A shared no-op target: it has one stat for every StatsMain value, but damage, healing, stamina
 * and kill calls change nothing. The private constructor backs the lazily built singleton, and the
 * protected one lets a subclass reuse the setup with its own id and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Abstract;
using Data.Stats;
using Gameplay.Combat.Attacks;
using Mechanics;

namespace Gameplay.EffectProcessing
{
    /// <summary>
    /// The shared target of effects that act on a position rather than on someone. It has no view
    /// and nothing done to it changes anything.
    /// </summary>
    public class EmptyTarget : IAffectable
    {
        private static EmptyTarget _instance;
        /// <summary>
        /// Built on the first read and reused afterwards.
        /// </summary>
        public static EmptyTarget Instance => _instance ?? (_instance = new EmptyTarget());

        public Guid Id { get; }
        public int Level { get; }
        public string Name { get; }
        public State State { get; } = new State();
        public IAppearance Appearance { get; } = new EmptyAppearance();
        public Dictionary<StatsMain, StatValue> MainStats { get; }
        public event Action<TakenDamage> DamageTaken;

        private EmptyTarget() : this(Guid.Empty, "Empty target")
        {
        }

        protected EmptyTarget(Guid id, string name)
        {
            Id = id;
            Name = name;
            // Gives each enum value its own fresh StatValue, so the MaxHp and MaxStamina lookups
            // below always find an entry.
            MainStats = Enum.GetValues(typeof(StatsMain)).Cast<StatsMain>().ToDictionary(x => x, x => new StatValue());
        }

        public float Rage { get; set; }
        public Substance Substance { get; }
        public Toughness Toughness { get; }
        public bool IsDead => false;
        public float CurrentHpPercentage => 1;
        public StatValue MaxHp => MainStats[StatsMain.MaxHp];
        /// <summary>
        /// Current hp and stamina read the base of their max stats, and the hp percentage is fixed
        /// at 1, so the target always reads as full.
        /// </summary>
        public float CurrentHp => MaxHp.Base;
        public float Stamina => MaxStamina.Base;
        public StatValue MaxStamina => MainStats[StatsMain.MaxStamina];

        public void Interrupt() { }
        public void StopSimpleAttacks() { }
        public void ModifyCurrentHp(float value) { }
        public void ModifyMana(float value) { }
        public void ModifyStamina(float value) { }
        /// <summary>
        /// Reports zero damage, whatever it is given.
        /// </summary>
        public float ApplyDamage(PerformedDamage performedDamage) => 0;
        public float CalculateDamage() => 0;
        public void Kill() { }
    }
}
