/*
 * Holds the single hero instance in play and ties its saved progress to the gameplay systems. Init
 * creates or reuses the static instance, points it at a ProgressData, builds the stats, dungeon
 * and knowledge wrappers, and then creates the entities that carry the hero as an affectable.
 * Zenject supplies the hero controller, inventory and stamina config, and also drives Initialize
 * and Tick. Each tick mirrors the State flags onto those entities. Damage, stamina, mana and HP
 * changes all write through StatsWrapper into the shared progress data, and they raise the
 * DamageTaken and Died events. Suspend and Resume tear the entities down and rebuild them, and
 * Cleanup drops the instance entirely.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Data;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Repositories.Effects;
using CodeBase.Common;
using CodeBase.View.Controllers.Hero;
using Common;
using Data.Stats;
using Gameplay;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Data;
using View.Controllers.Items;
using Zenject;
using Assets.CodeBase.View.Abstract;
using Assets.Entitas;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Common.Extensions;
using CodeBase.Data.Knowledge;
using Data.Knowledge;
using UnityEngine;

namespace Assets.CodeBase.Gameplay
{
    public class Player : IAffectable, IInitializable, ITickable
    {
        /// <summary>
        /// This static reference is shared by every caller. Init sets it and Cleanup resets it to
        /// null, so code running before Init or after Cleanup sees null.
        /// </summary>
        public static Player Get { get; private set; }
        public State State => Stats.State;
        public bool IsDead { get => State.IsDead; set => State.IsDead = value; }
        public IAppearance Appearance { get; set; }

        public Guid Id => GameData.Id;

        public event Action<TakenDamage> DamageTaken;
        public event Action Interrupted;
        public event Action Died;
        
        /// <summary>
        /// These fields are public and replaced wholesale by Init and Cleanup, so other code should
        /// not cache them across those calls.
        /// </summary>
        public ProgressData GameData;
        public StatsWrapper Stats;
        public DungeonWrapper Dungeon;
        public KnowledgeWrapper Knowledge;
        public Inventory Inventory;
        public GameEntity HpReplenishEntity;
        public GameEntity StaminaReplenishEntity;
        public GameEntity ParryHintEntity;
        public GameEntity ChoicesEntity;

        public int Level => Stats.Level;
        public Toughness Toughness => Toughness.Light;
        public Substance Substance => Substance.Organic;
        public float CurrentHpPercentage => Stats.CurrentHpPercentage;
        public StatValue MaxHp => MainStats[StatsMain.MaxHp];
        public float CurrentHp => Stats.CurrentHp;
        public float Stamina => Stats.Stamina;
        public StatValue MaxStamina => Stats.MaxStamina;
        public float Rage { get => Stats.Rage; set => Stats.Rage = value; }
        public bool Attacking { get; set; }

        public string Name => "Hero";

        /// <summary>
        /// The hero controller is needed by Kill, and it becomes the Appearance in Initialize.
        /// </summary>
        private HeroController _hero;
        private ITime _time;
        private float _lastStaminaTick;
        private float _lastHPTick;
        /// <summary>
        /// Holds the running stamina regeneration delay, so that later stamina drains can reuse it
        /// instead of starting another one.
        /// </summary>
        private DelayToken _staminaDelayEntity;
        private HeroStaminaConfig _staminaConfig;
        public Dictionary<StatsMain, StatValue> MainStats => Stats.Main;

        /// <summary>
        /// Receives its dependencies through Zenject's [Inject], since the constructor is private
        /// and takes no arguments.
        /// </summary>
        [Inject]
        private void Construct(HeroController hero, Inventory inventory, HeroStaminaConfig staminaConfig)
        {
            _staminaConfig = staminaConfig;
            Inventory = inventory;
            _hero = hero;
        }

        public static void Init(ProgressData gameData)
        {
            // The existing instance is reused when there is one, so anything already injected into
            // it stays in place.
            Get = Get ?? new Player();
            Get.GameData = gameData;
            // The wrappers must exist before InitEntities, because the choices entity reads
            // Knowledge.
            Get.InitWrappers();
            // The choices entity is rebuilt from the new knowledge wrapper; other entities created
            // earlier are kept, because InitEntities only fills null fields.
            Get.ChoicesEntity.SafeDestroy();
            Get.ChoicesEntity = null;
            Get.InitEntities();
        }

        private Player()
        {
            
        }

        public void Initialize()
        {
            Appearance = _hero;
            Stats.RefreshReplenish();
            // Stats are filled to their maximums only for session number 0. Later sessions keep
            // the saved HP, stamina and mana.
            if (GameData.SessionNumber == 0)
                Stats.Refresh();
        }

        public void Tick()
        {
            Update();
        }

        public void Update()
        {
            var state = Stats.State;
            
            // A dead hero has its state reset every tick, and the flags below are forced to false
            // whatever the state holds.
            if (IsDead)
                state.Reset();
            
            // The null-conditional skips entities that Suspend has removed.
            HpReplenishEntity?.With(x => x.isReplenishingHp = !IsDead && state.IsReplenishingHp);
            StaminaReplenishEntity?.With(x => x.isReplenishingStamina = !IsDead && state.IsReplenishingStamina);
            ParryHintEntity?.With(x => x.isParryHintActive = !IsDead && state.IsParryHintActive);
        }

        public void Suspend()
        {
            // Destroys each entity and nulls its field, so a later InitEntities or Resume creates
            // fresh ones instead of keeping destroyed ones.
            ChoicesEntity.SafeDestroy();
            HpReplenishEntity.SafeDestroy();
            StaminaReplenishEntity.SafeDestroy();
            ParryHintEntity.SafeDestroy();
            ChoicesEntity = null;
            HpReplenishEntity = null;
            StaminaReplenishEntity = null;
            ParryHintEntity = null;
        }

        public void Resume()
        {
            InitEntities();
        }

        public void Cleanup()
        {
            Suspend();
            GameData = null;
            Stats = null;
            Dungeon = null;
            Knowledge = null;
            Appearance = null;
            // Setting the events to null drops all their subscribers. Setting Get to null makes
            // the next Init build a new Player.
            DamageTaken = null;
            Interrupted = null;
            Died = null;
            Get = null;
        }

        private void InitEntities()
        {
            // The local factories only run when their field is null, so entities that already
            // exist are kept as they are.
            GameEntity CreateHpReplenishEntity() => Entitas.CreateEntity.Empty()
                .AddAffectable(this)
                .With(x => x.isReplenishingHp = true)
                .With(x => x.isCooldownUp = true);
            
            GameEntity CreatePoiseReplenishEntity() => Entitas.CreateEntity.Empty()
                .AddAffectable(this)
                .With(x => x.isReplenishingStamina = true)
                .With(x => x.isCooldownUp = true);
            
            GameEntity CreateParryHintEntity() => Entitas.CreateEntity.Empty().AddAffectable(this);

            // The choices entity is built from Knowledge, so InitWrappers must have run before
            // this.
            ChoicesEntity = ChoicesEntity ?? Entitas.CreateEntity.Empty()
                .AddChoices(Knowledge.Choices)
                .AddKnowledge(Knowledge.Dialogs);

            HpReplenishEntity = HpReplenishEntity ?? CreateHpReplenishEntity();
            StaminaReplenishEntity = StaminaReplenishEntity ?? CreatePoiseReplenishEntity();
            ParryHintEntity = ParryHintEntity ?? CreateParryHintEntity();
        }

        private void InitWrappers()
        {
            Stats = new StatsWrapper(GameData);
            Dungeon = new DungeonWrapper(GameData);
            Knowledge = new KnowledgeWrapper(GameData);
        }

        public float CalculateDamage()
        {
            // Rolls uniformly between minimum and maximum damage and then scales by the crit
            // modifier. For example, a roll of 15 with a modifier of 0.5 gives 22.5.
            return UnityEngine.Random.Range(Stats.MinDamage, Stats.MaxDamage)
                   * (1 + Stats[StatsMain.CritModifier].Effective);
        }

        public float ApplyDamage(PerformedDamage performedDamage)
        {
            // An active riposte cancels the hit completely: HP stays the same, no event fires, and
            // 0 is returned.
            if (Stats.State.HasActiveRiposte)
                return 0;
            
            // Taking the absolute value makes the hit lower HP whatever sign the damage carries.
            ModifyCurrentHp(-1 * Mathf.Abs(performedDamage.Damage));

            OnDamageTaken(new TakenDamage(performedDamage.Damage, 
                performedDamage.DamageElement,
                performedDamage.WorldPos, 
                performedDamage.Origin, 
                performedDamage.CritModifier, 
                performedDamage.Source, 
                Substance, 
                performedDamage.IsPure,
                performedDamage.CanBlowUpEnemy,
                performedDamage.IsElectric
            ));
            RestoreStaminaOnElectricDamage(performedDamage);
            
            return performedDamage.Damage;
        }

        private void RestoreStaminaOnElectricDamage(PerformedDamage performedDamage)
        {
            // Stamina is only restored for electric hits, and only when the configured amount is
            // positive.
            if (!performedDamage.IsElectric || _staminaConfig.ElectricDamageRestoration <= 0)
            {
                return;
            }
            // The gain goes through a stamina-change effect entity, with the hero as both
            // initiator and target, rather than through a direct ModifyStamina call.
            CreateEffectEntity
                .AsInitiatorEffect(Simple.StaminaChange(), this, this)
                .ReplaceEffectValue(_staminaConfig.ElectricDamageRestoration);
        }

        public void ModifyStamina(float value)
        {
            // The delay is handled before the value is applied. The result is then clamped to
            // between 0 and the effective maximum stamina.
            DelayRestorationOnStaminaReduction(value);
            Stats.Stamina += value;
            Stats.Stamina = Mathf.Clamp(Stats.Stamina, 0, Stats.MaxStamina.Effective);
        }

        public void ReduceStamina(float value) => ModifyStamina(-value);

        private void DelayRestorationOnStaminaReduction(float value)
        {
            // Gains and zero changes never delay regeneration.
            if (value >= 0)
            {
                return;
            }
            
            var staminaRestoreDelay = Calculate.StaminaRestoreDelay(Stats);
            // When SafeReplaceDelay reports success, the running delay is reused with the new
            // duration. Otherwise regeneration stops and a new delay is scheduled, and that delay
            // turns regeneration back on when it ends.
            if (_staminaDelayEntity.SafeReplaceDelay(staminaRestoreDelay))
            {
                return;
            }
            
            State.IsReplenishingStamina = false;
            _staminaDelayEntity = global::Common.Delay.For(staminaRestoreDelay, RestoreReplenishingStamina);
        }
        
        private void RestoreReplenishingStamina() => State.IsReplenishingStamina = true;

        public void ModifyMana(float value)
        {
            Stats.Mana += value;
            // Mana is clamped to between 0 and the effective maximum mana.
            Stats.Mana = Mathf.Clamp(Stats.Mana, 0, Stats.MaxMana);
        }

        public void StopSimpleAttacks() => Attacking = false;

        public void ModifyCurrentHp(float value)
        {
            // A dead hero ignores every HP change, so RestoreFullHp cannot revive one.
            if (IsDead)
                return;
            
            Stats.CurrentHp += value;
            // Reaching zero or less kills the hero, and Kill sets HP to exactly 0.
            if (Stats.CurrentHp <= 0)
                Kill();

            // Healing never goes past the effective maximum HP.
            if (Stats.CurrentHp > Stats.MaxHp.Effective)
                Stats.CurrentHp = Stats.MaxHp.Effective;

            // If the effective maximum HP falls below 1, the stat is replaced with a new StatValue
            // of 1.
            if (Stats.MaxHp.Effective < 1)
                Stats[StatsMain.MaxHp] = new StatValue(1);
        }

        public void Kill()
        {
            Stats.CurrentHp = 0;
            // Marks the controller's hero entity as killed, so the injected HeroController must be
            // present.
            _hero.HeroEntity.isKilled = true;
            IsDead = true;
            Died?.Invoke();
        }
        
        public void RestoreFullHp() => ModifyCurrentHp(MaxHp.Effective);
        private void OnDamageTaken(TakenDamage args) => DamageTaken?.Invoke(args);
        public void Interrupt() => Interrupted?.Invoke();
        public override string ToString() => $"Hero. Lvl {Level}";
    }
}
