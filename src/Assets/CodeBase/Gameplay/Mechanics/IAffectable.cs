/*
 * Lists what a combat target exposes: identity, level and name, main stats, hit points, stamina
 * and rage, death state and a damage event, with the calls that interrupt it, change its hit
 * points, mana or stamina, apply or compute damage and kill it.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.View.Abstract;
using Data.Stats;
using Gameplay.Combat.Attacks;
using Mechanics;

namespace Assets.CodeBase.Gameplay.Mechanics
{
    /// <summary>
    /// What effects, attacks and damage act on: the hero (Player), a Monster or the NullAffectable placeholder.
    /// </summary>
    public interface IAffectable
    {
        Guid Id { get; }
        int Level { get; }
        string Name { get; }
        State State { get; }
        IAppearance Appearance { get; }
        Dictionary<StatsMain, StatValue> MainStats { get; }
        event Action<TakenDamage> DamageTaken;

        /// <summary>
        /// Rage is the one settable property; hit points, mana and stamina change only through the
        /// Modify calls.
        /// </summary>
        float Rage { get; set; }
        Substance Substance { get; }
        Toughness Toughness { get; }
        bool IsDead { get; }
        float CurrentHpPercentage { get; }
        StatValue MaxHp { get; }
        float CurrentHp { get; }
        float Stamina { get; }
        StatValue MaxStamina { get; }

        void Interrupt();
        void StopSimpleAttacks();
        void ModifyCurrentHp(float value);
        void ModifyMana(float value);
        void ModifyStamina(float value);
        float ApplyDamage(PerformedDamage performedDamage);
        float CalculateDamage();
        void Kill();
    }
}
