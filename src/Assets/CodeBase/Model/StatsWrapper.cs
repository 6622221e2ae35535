/*
 * Sits over the stats part of ProgressData and turns raw saved fields into game values: level from
 * points plus a default, plus HP, stamina, mana, damage and armor. Stat-backed properties read
 * Effective and write Mod on the shared StatValue entries, while plain fields such as CurrentHp,
 * Stamina and Rage are read and written directly. Item stats are not changed here. Equip and
 * unequip are sent as request entities instead. Refresh fills HP, stamina and mana to their
 * maximums, and OnLevelChanged does this for a living hero and then raises LevelChanged.
 */
using System;
using System.Collections.Generic;
using Assets.Entitas;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Data.Stats;
using Gameplay.EffectProcessing.Items;
using Mechanics;

namespace Assets.CodeBase.Model
{
    public class StatsWrapper
    {
        private readonly ProgressData _progressData;
        private readonly StatsData _statsData;

        public State State => _progressData.State;

        public event Action LevelChanged;

        public int Level
        {
            // Only the points above the default level are stored. For example, with a default of
            // 1, setting the level to 5 stores 4 points.
            get { return _statsData.LevelPoints + _statsData.DefaultLevel; }
            set { _statsData.LevelPoints = value - _statsData.DefaultLevel; }
        }

        public int DeathCount
        {
            get { return _statsData.DeathCount; }
            set { _statsData.DeathCount = value; }
        }

        public float CurrentXp
        {
            get { return _statsData.CurrentXp; }
            set { _statsData.CurrentXp = value; }
        }

        public float NextLevelXp => _statsData.NextLevelXp;

        public float Stamina
        {
            get { return _statsData.Stamina; }
            set { _statsData.Stamina = value; }
        }

        public float Rage
        {
            get { return _statsData.Rage; }
            set { _statsData.Rage = value; }
        }

        /// <summary>
        /// Each of these percentage properties divides the current value by its maximum.
        /// </summary>
        public float StaminaPercentage => Stamina / MaxStamina.Effective;
        public StatValue MaxStamina
        {
            get { return _statsData.Stats[StatsMain.MaxStamina]; }
            set { _statsData.Stats[StatsMain.MaxStamina] = value; }
        }
        public float StaminaRegenFreq
        {
            get { return _statsData.Stats[StatsMain.StaminaRegenFreq].Effective; }
            // This setter and the other stat-backed setters write Mod, while the getters return
            // Effective. A value that is set is therefore not always the value read back.
            set { _statsData.Stats[StatsMain.StaminaRegenFreq].Mod = value; }
        }
        public float Mana
        {
            get{ return _statsData.Stats[StatsMain.Mana].Effective; }
            set{ _statsData.Stats[StatsMain.Mana].Mod = value;}
        }

        public float ManaPercentage => Mana / MaxMana;

        public float MaxMana
        {
            get { return _statsData.Stats[StatsMain.MaxMana].Effective; }
            set { _statsData.Stats[StatsMain.MaxMana].Mod = value; }
        }

        public float CurrentHpPercentage => CurrentHp / MaxHp.Effective;

        public float CurrentHp
        {
            get { return _statsData.CurrentHp; }
            set { _statsData.CurrentHp = value; }
        }

        public StatValue MaxHp => _statsData.Stats[StatsMain.MaxHp];

        public float MinDamage => _statsData.Stats[StatsMain.MinDamage].Effective;

        public float MaxDamage => _statsData.Stats[StatsMain.MaxDamage].Effective;

        public float Armor
        {
            get { return _statsData.Stats[StatsMain.Armor].Effective; }
            set { _statsData.Stats[StatsMain.Armor].Mod = value; }
        }

        public float CurrentXpPercentage => _statsData.CurrentXp / _statsData.NextLevelXp;

        public Dictionary<StatsMain, StatValue> Main => _statsData.Stats;

        public StatsWrapper(ProgressData progressData)
        {
            _progressData = progressData;
            _statsData = progressData.StatsData;
        }

        public void AddItemStats(Item item)
        {
            // Creates an item entity flagged as an equip request. Nothing in the stat dictionary
            // changes inside this method.
            CreateItemEntity.Empty()
                .AddId(item.InstanceId)
                .AddItem(item)
                .isEquippedRequest = true;
        }

        public void RemoveItemStats(Item item)
        {
            CreateItemEntity.Empty()
                .AddId(item.InstanceId)
                .AddItem(item)
                .isUnequippedRequest = true;
        }

        public void Refresh()
        {
            // HP uses the effective maximum, and mana is written through the Mana setter into Mod.
            CurrentHp = MaxHp.Effective;
            Stamina = MaxStamina.Effective;
            Mana = MaxMana;
        }

        public void RefreshReplenish()
        {
            State.IsReplenishingStamina = true;
            // Stamina and HP regeneration are switched on again through the shared State.
            State.ReplenishingHp = 1;
        }

        public void OnLevelChanged()
        {
            // A dead hero keeps its empty pools on level up, but LevelChanged is raised either
            // way.
            if (!State.IsDead)
                Refresh();
            LevelChanged?.Invoke();
        }

        public StatValue this[StatsMain key]
        {
            get { return _statsData.Stats[key]; }
            set { _statsData.Stats[key] = value; }
        }
    }
}
