/*
 * Models one monster: its identity, combat stats, current HP, stamina and rage, loot, and data for
 * hit and death effects. Stats live in MainStats, which InitStats fills with an entry for every
 * StatsMain value; the named stat properties and the indexer read and write that dictionary.
 * Changes to HP, stamina and mana are clamped to their maxima. Damage lowers HP and raises
 * DamageTaken, and losing stamina pauses its replenishing for a while. Duplicate builds an
 * independent copy with a fresh Id and full HP, while MorphTo overwrites this instance with
 * another monster's template data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Abstract;
using CodeBase.Common;
using CodeBase.Gameplay.BehaviourModules.Imprints;
using CodeBase.View.Controllers.Enemies.Death;
using CodeBase.View.Controllers.Hero.Death;
using Common;
using Data.Stats;
using Gameplay.Combat.Attacks;
using Gameplay.Mechanics.Loot;
using Mechanics;
using Sirenix.OdinInspector;
using StaticData.Data;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Monsters
{
    public class Monster : IAffectable
    {
        [HideInInspector]
        public int MaxHitsInSeries = 3;

        [SerializeField, HideInInspector] private int _level = 1;
        
        public MonsterTypeId TypeId;

        /// <summary>
        /// ApplyDamage raises DamageTaken. Duplicate and CleanUp clear both events.
        /// </summary>
        public event Action<TakenDamage> DamageTaken;
        public event Action Interrupted;

        public int XPReward;
        public int GoldReward;

        public bool RandomSpawnGold;

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public int Level
        {
            get => _level;
            set => _level = value;
        }

        [HideInInspector] public string HitboxKey;
        
        public string NailedPointsKey;
        public NailedPointsData NailedPointsData;
        
        public EnemySoundData SoundData;

        public MonsterPower MonsterPower;

        public Substance Substance
        {
            get => _substance;
            set => _substance = value;
        }

        [SerializeField] private Toughness _toughness;

        public Toughness Toughness
        {
            get => _toughness;
            set => _toughness = value;
        }

        public List<LootItem> Loot;
        public LootData LootData;
        public int? ForcedSpotIndex;
        public string OverrideAnimatorPath;
        public string HitSpritesPath;
        public float? ForcedScale;

        [HideInInspector] public List<BehaviuorImprint> BehaviourModules;
        [HideInInspector] public GameObject Prefab;

        public float? ToughDamageModifier;
        public bool Immortal;
        public bool Invulnerable;

        public bool IsBoss;
        public int AttackCount = 2;

        public bool NoDeathFx;
        public bool NoDeathSound;
        
        public GameObject CustomDeathFx;

        public DeathAnimator FullscreenDeathFx;
        public GameObject SpawnOnDeathPlayed;

        public BlowUpType BlowUpType;
        public BlowUpDeath BlowUp;

        /// <summary>
        /// The named stat properties and the indexer index this dictionary directly, so a missing
        /// key throws KeyNotFoundException. The constructors fill every key, but deserialization
        /// backfills only three.
        /// </summary>
        public Dictionary<StatsMain, StatValue> MainStats
        {
            get => _mainStats;
            set => _mainStats = value;
        }

        public State State { get; set; }

        public Vector2[] HitboxVertices { get; set; }
        public Guid Id { get; set; }
        public IAppearance Appearance { get; set; }

        [SerializeField, HideInInspector] private float _stamina;
        [SerializeField, HideInInspector] private float _currentHp;
        [SerializeField] private string _name;
        [SerializeField] private Substance _substance;
        [SerializeField] private Dictionary<StatsMain, StatValue> _mainStats;
        [SerializeField] private float _rage;
        
        public float CurrentHp
        {
            get => _currentHp;
            set => _currentHp = value;
        }

        public float Stamina
        {
            get => _stamina;
            set => _stamina = value;
        }

        public float Rage
        {
            get => _rage;
            set => _rage = value;
        }

        public StatValue MaxHp
        {
            get => MainStats[StatsMain.MaxHp];
            set => MainStats[StatsMain.MaxHp] = value;
        }

        public StatValue MaxStamina
        {
            get => MainStats[StatsMain.MaxStamina];
            set => MainStats[StatsMain.MaxStamina] = value;
        }

        public StatValue MinDamage
        {
            get => MainStats[StatsMain.MinDamage];
            set => MainStats[StatsMain.MinDamage] = value;
        }

        public StatValue MaxDamage
        {
            get => MainStats[StatsMain.MaxDamage];
            set => MainStats[StatsMain.MaxDamage] = value;
        }

        public StatValue AttackSpeed
        {
            get => MainStats[StatsMain.AttackSpeed];
            set => MainStats[StatsMain.AttackSpeed] = value;
        }

        public StatValue Defence
        {
            get => MainStats[StatsMain.Armor];
            set => MainStats[StatsMain.Armor] = value;
        }

        /// <summary>
        /// Example: 30 HP with an effective max of 120 gives 0.25.
        /// </summary>
        public float CurrentHpPercentage => CurrentHp / MaxHp.Effective;
        /// <summary>
        /// While State.IsImmortal is true, a monster at 0 HP does not count as dead.
        /// </summary>
        public bool IsDead => State.IsImmortal == false && CurrentHp <= 0;

        /// <summary>
        /// Handle for the pending delay that turns stamina replenishing back on.
        /// </summary>
        private DelayToken _staminaDelayEntity;

        /// <summary>
        /// Copies another monster's template data into this instance and returns it. Reference
        /// fields such as MainStats, Loot and BehaviourModules are shared with the other monster
        /// afterwards, so a stat change on one shows on both. CurrentHp, Id, the State object and
        /// Appearance keep their current values.
        /// </summary>
        public Monster MorphTo(Monster other)
        {
            TypeId = other.TypeId;
            Name = other.Name;
            Level = other.Level;
            XPReward = other.XPReward;
            GoldReward = other.GoldReward;

            // Goes through the setters so that State's base flags follow and any immortal or
            // invulnerable modifier is reset to 0.
            SetImmortal(other.Immortal);
            SetInvulnerable(other.Invulnerable);

            IsBoss = other.IsBoss;

            HitboxKey = other.HitboxKey;
            NailedPointsKey = other.NailedPointsKey;

            HitboxVertices = other.HitboxVertices;

            NailedPointsData = other.NailedPointsData;
            SoundData = other.SoundData;
            MonsterPower = other.MonsterPower;

            Toughness = other.Toughness;

            Loot = other.Loot;
            LootData = other.LootData;
            ForcedSpotIndex = other.ForcedSpotIndex;

            MaxHitsInSeries = other.MaxHitsInSeries;

            OverrideAnimatorPath = other.OverrideAnimatorPath;
            HitSpritesPath = other.HitSpritesPath;
            ForcedScale = other.ForcedScale;
            BehaviourModules = other.BehaviourModules;

            Substance = other.Substance;
            MainStats = other.MainStats;

            NoDeathFx = other.NoDeathFx;
            CustomDeathFx = other.CustomDeathFx;
            FullscreenDeathFx = other.FullscreenDeathFx;
            SpawnOnDeathPlayed = other.SpawnOnDeathPlayed;
            BlowUp = other.BlowUp;

            ToughDamageModifier = other.ToughDamageModifier;

            // Stamina refills to the other monster's effective max, while HP is left as it was.
            Stamina = other.MaxStamina.Effective;

            Prefab = other.Prefab;

            return this;
        }

        public StatValue this[StatsMain key]
        {
            get => MainStats[key];
            set => MainStats[key] = value;
        }

        /// <summary>
        /// Chains to the main constructor with no name and a max HP of 1. That sets up the stats,
        /// an empty loot list, the default hit sprites and a new Id, and then another fresh State
        /// is assigned.
        /// </summary>
        public Monster() : this(null, 1)
        {
            State = new State();
        }

        public Monster(string name, float maxHp, string hitSpritesPath = null, MonsterTypeId typeId = MonsterTypeId.Unknown)
        {
            // Must run first, because MaxHp below reads MainStats, which InitStats creates.
            InitStats();
            Loot = new List<LootItem>();
            TypeId = typeId;
            Name = name;
            MaxHp.Base = maxHp;
            CurrentHp = maxHp;

            // A null or empty path falls back to the default hit impact sprites.
            if (string.IsNullOrEmpty(hitSpritesPath))
            {
                hitSpritesPath = "Visuals/Fx/Blood/defaultHitImpact";
            }

            HitSpritesPath = hitSpritesPath;

            Substance = Substance.Organic;

            State = new State();
            Id = Guid.NewGuid();
        }

        private void InitStats()
        {
            // Creates one fresh StatValue per StatsMain value so that every accessor finds its
            // key. The lines below then set the base defaults.
            MainStats = Enum.GetValues(typeof(StatsMain)).Cast<StatsMain>().ToDictionary(x => x, x => new StatValue());
            AttackSpeed.Base = 1;

            MainStats[StatsMain.Swiftness].Base = 1;

            MainStats[StatsMain.MaxStamina].Base = 1;
            // Stamina starts full, and is read after MaxStamina's base has been set.
            Stamina = MaxStamina.Effective;
            MainStats[StatsMain.StaminaRegenFreq].Base = 10;
            MainStats[StatsMain.StaminaTickValue].Base = 1;


            MainStats[StatsMain.SpellPower].Base = 1;


            MainStats[StatsMain.ElementalDotFlatCap].Base = 10_000_000;

            MainStats[StatsMain.Armor].Base = 0;
        }

        /// <summary>
        /// Example with MaxHp.Effective 100 and CurrentHp 80: +30 gives 110, clamped to 100; -90
        /// gives -10, clamped to 0.
        /// </summary>
        public virtual void ModifyCurrentHp(float value)
        {
            CurrentHp += value;
            CurrentHp = Mathf.Clamp(CurrentHp, 0, MaxHp.Effective);

            // Checked after the clamp. An effective max below 1 is replaced by a new StatValue of
            // 1, which takes the old entry's place in MainStats.
            if (MaxHp.Effective < 1)
            {
                MaxHp = new StatValue(1);
            }
        }

        /// <summary>
        /// Clamps to the range 0 to MaxStamina.Effective. Only a negative change then pauses
        /// replenishing.
        /// </summary>
        public void ModifyStamina(float value)
        {
            Stamina += value;
            Stamina = Mathf.Clamp(Stamina, 0, MaxStamina.Effective);

            DelayRestorationOnStaminaReduction(value);
        }

        /// <summary>
        /// Mana is kept in the Mod of the Mana stat. The change is added, and Mod is then set to
        /// the effective mana clamped between 0 and MaxMana.Effective.
        /// </summary>
        public void ModifyMana(float value)
        {
            MainStats[StatsMain.Mana].Mod += value;
            MainStats[StatsMain.Mana].Mod = Mathf.Clamp(MainStats[StatsMain.Mana].Effective, 0, MainStats[StatsMain.MaxMana].Effective);
        }

        /// <summary>
        /// Unity's float Random.Range includes both ends. Example: min 10, max 20 and CritModifier
        /// 0.5 give a value from 15 to 30.
        /// </summary>
        public float CalculateDamage() =>
            UnityEngine.Random.Range(MinDamage.Effective, MaxDamage.Effective) * (1 + MainStats[StatsMain.CritModifier].Effective);

        /// <summary>
        /// Takes the absolute damage, so a negative amount still lowers HP. It then raises
        /// DamageTaken with this monster's Substance added to the hit data. It returns the damage
        /// as given, not the HP actually lost, and checks neither Invulnerable nor State.
        /// </summary>
        public virtual float ApplyDamage(PerformedDamage performedDamage)
        {
            ModifyCurrentHp(-1 * Mathf.Abs(performedDamage.Damage));

            OnDamageTaken(new TakenDamage(performedDamage.Damage, performedDamage.DamageElement, performedDamage.WorldPos,
                performedDamage.Origin, performedDamage.CritModifier, performedDamage.Source, Substance, performedDamage.IsPure, performedDamage.CanBlowUpEnemy, performedDamage.IsElectric));

            return performedDamage.Damage;
        }

        /// <summary>
        /// Keeps the public flag and State's base flag in step and resets the modifier to 0.
        /// SetInvulnerable does the same for invulnerability.
        /// </summary>
        public void SetImmortal(bool value)
        {
            Immortal = value;
            State.SetImmortalBase(value);
            State.SetImmortalModifier(0);
        }

        public void SetInvulnerable(bool value)
        {
            Invulnerable = value;
            State.SetInvulnerableBase(value);
            State.SetInvulnerableModifier(0);
        }

        /// <summary>
        /// Clears immortality first, because IsDead ignores 0 HP while State.IsImmortal is true.
        /// </summary>
        public void Kill()
        {
            SetImmortal(false);
            CurrentHp = 0;
        }

        /// <summary>
        /// Starts from a shallow MemberwiseClone and then replaces the parts the copy must own.
        /// Other reference fields, such as BehaviourModules, HitboxVertices and Appearance, stay
        /// shared with the original.
        /// </summary>
        public Monster Duplicate()
        {
            Monster monster = (Monster) MemberwiseClone();
            // Cleared so that the copy does not call the original's subscribers.
            monster.DamageTaken = null;
            monster.Interrupted = null;
            // Each LootItem clone copies only its chance and prototype id, so rolled state is not
            // carried over. LootData stays shared.
            monster.Loot = Loot.Select(x => x.Clone()).ToList();
            monster.LootData = LootData;

            // Builds a new dictionary with a copied StatValue per key, so stat changes on the copy
            // leave the original alone.
            monster.MainStats = MainStats.ToDictionary(x => x.Key, x => new StatValue(x.Value));
            monster.State = State?.Clone() ?? new State();
            monster.Id = Guid.NewGuid();
            // The copy starts at base max HP and base max stamina, not at their Effective values.
            monster.CurrentHp = MaxHp.Base;
            monster.Stamina = monster.MainStats[StatsMain.MaxStamina].Base;

            return monster;
        }

        public void StopSimpleAttacks()
        {
        }

        public void Interrupt()
        {
            Interrupted?.Invoke();
        }

        void OnDamageTaken(TakenDamage args) => DamageTaken?.Invoke(args);

        public void CleanUp()
        {
            DamageTaken = null;
            Interrupted = null;
        }

        public override string ToString()
        {
            return TypeId.ToString();
        }

        /// <summary>
        /// Only reductions pause replenishing. When SafeReplaceDelay reports success, the pending
        /// delay is replaced with a 4.5 s one and nothing else changes. Otherwise replenishing is
        /// switched off, and a new 4.5 s delay turns it back on.
        /// </summary>
        private void DelayRestorationOnStaminaReduction(float value)
        {
            if (value >= 0)
            {
                return;
            }

            float delayTime = 4.5f;

            if (_staminaDelayEntity.SafeReplaceDelay(delayTime))
            {
                return;
            }
            
            State.IsReplenishingStamina = false;
            _staminaDelayEntity = Delay.For(delayTime, () => State.IsReplenishingStamina = true);
        }

        /// <summary>
        /// Runs after deserialization. It adds PoisonDmgInc, FireDmgInc and IceDmgInc with value 0
        /// when the saved dictionary lacks them, and leaves any other missing key missing.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            foreach (StatsMain statKey in Enum.GetValues(typeof(StatsMain)).Cast<StatsMain>())
            {
                if (MainStats.ContainsKey(statKey) == false && statKey == StatsMain.PoisonDmgInc)
                {
                    MainStats.Add(statKey, new StatValue(0));
                }
                if (MainStats.ContainsKey(statKey) == false && statKey == StatsMain.FireDmgInc)
                {
                    MainStats.Add(statKey, new StatValue(0));
                }
                if (MainStats.ContainsKey(statKey) == false && statKey == StatsMain.IceDmgInc)
                {
                    MainStats.Add(statKey, new StatValue(0));
                }
            }
        }
    }
}
