/*
 * Drives the Witchhunter boss. When the boss enters battle, it is placed on the pack's second
 * enemy spot and its minion entity is marked as a boss in its first phase. An optional sword is
 * registered as a separate combatant, and one Boss-context entity is created for each kind of
 * ability that the shared boss systems handle. The ability picker is then given the sequence
 * graph, and a next-node request starts the first ability. The boss is made immortal in OnStart.
 * Update detects when its HP reaches zero, stops it fighting and lifts the immortality, after a
 * teleport back to the starting point if the boss is mirrored. Conductor callbacks connect
 * animation events to cast-point flags and to the teleport attack.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Bosses.Common.Teleport;
using CodeBase.Settings;
using Gameplay.BehaviourModules.Common;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.Combat.Attacks;
using Mechanics;
using Sirenix.OdinInspector;
using UnityEngine;
using Zenject;

namespace Gameplay.Bosses.FishermenTown.WitchhunterStorgz
{
    public class WitchhunterBehaviour : BehaviourModule
    {
        public AbilitySequenceGraph AbilitySequenceGraph;
        /// <summary>
        /// Each teleport point becomes its own entity in SetupTeleport.
        /// </summary>
        public List<TeleportPoint> TeleportPoints;
        public List<SpawnPoint> SpawnPoints;
        public SwordBehaviour Sword;
        public float UltimateCooldown = 15f;
        public AttackSettings TeleportAttackSettings;

        private EnemyPackController _enemyPack;
        private IBossAbilityPicker _abilityPicker;
        private AttackBehaviour _attackBehaviour;
        /// <summary>
        /// This flag keeps the HP-zero handling from running more than once.
        /// </summary>
        private bool _deathProcessed;
        private ISettings _settings;
        
        [Inject]
        public void Construct(EnemyPackController enemyPack, IBossAbilityPicker bossAbilityPicker, ISettings settings)
        {
            _settings = settings;
            _abilityPicker = bossAbilityPicker;
            _enemyPack = enemyPack;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            _attackBehaviour = GetComponent<AttackBehaviour>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            SubscribeConductor();
            Parent.OnEnteredBattle += EnterBattleAsBoss;
            // An interrupt of the monster also interrupts the ability picker.
            Monster.Interrupted += InterruptAbilityPicker;
            // The boss stays immortal until ProcessDeath lifts it, so reaching zero HP is handled
            // in Update and not by a direct death.
            Monster.Immortalize();
            // This lambda records the defeat in the player's dialog knowledge when the monster is
            // killed.
            Parent.MonsterKilled += e => Player.Knowledge.Dialogs.FishermenTown.WitchHunterDefeated = true;
        }

        public void ShowSword()
        {
            if (Sword != null) Sword.Appear();
        }

        private void EnterBattleAsBoss()
        {
            PlaceOnSpot();
            SetupBossEntity();

            if (Sword != null)
            {
                // Damage numbers for the sword are hidden before it joins the battle as its own
                // registered combatant.
                Sword.Parent.HideDamageValues = true;
                RegisterSwordInBattle();
            }
            
            SetupStartEndCast();
            SetupStartEndEmitEffects();
            SetupPlayAbility();
            // The spawn ability is the only one built from the minion entity's Affectable; the
            // others use Monster.
            SetupSpawnAbility(Parent.MinionEntity.Affectable);
            SetupTeleport();
            SetupAllyAbilities();
            SetupAttacks();
            SetupUltimateSword();
            SetupThrowDaggersAbility();

            Parent.Arbiter.Disable();
            // The picker is initialized before the request entity below is created, and that
            // request asks for the first ability node.
            _abilityPicker.Initialize(AbilitySequenceGraph, Monster);
            ApplyArmorBreak();
            CreateBossEntity.Empty().isNextAbilityNodeRequest = true;
        }

        public override void Update()
        {
            base.Update();

            // This check runs every frame until HP is at or below zero, then runs once.
            if (!_deathProcessed && Monster.CurrentHp <= 0f)
            {
                StopFighting();
                ProcessDeath();
                _deathProcessed = true;
            }
        }

        public void StopFighting()
        {
            Monster.Interrupt();
            _abilityPicker.Pause();
        }

        private void ProcessDeath()
        {
            // A boss that is not mirrored (x scale zero or above) loses its immortality at once. A
            // mirrored boss first teleports to the starting point.
            if (transform.localScale.x >= 0)
            {
                Monster.SetImmortal(false);
                return;
            }

            TeleportBehaviour teleport = GetComponent<TeleportBehaviour>();

            // The first starting point in the list is the destination. Immortality is lifted only
            // after the teleport finishes.
            teleport.TeleportTo(4,
                TeleportPoints.Find(x => x.IsStartingPoint));

            teleport.OnAfterTeleported += () => Monster.SetImmortal(false);
        }

        private void SetupUltimateSword()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .AddCooldownDuration(UltimateCooldown)
                .With(x => x.isUltimateSwordAbility = true)
                .With(x => x.isCooldownUp = true);
        }

        private void ApplyArmorBreak()
        {
            // Armor break is applied only above difficulty 0. The boss is both the source and the
            // target of the effect.
            if (_settings.Gameplay.CurrentDifficulty > 0)
            {
                CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.ArmorBreakOnHit),
                    Monster, Monster, false);
            }
        }

        private void RegisterSwordInBattle()
        {
            // The sword's parent is registered with the pack before it enters battle, which
            // mirrors how a normal enemy joins.
            _enemyPack.Register(Sword.Parent);
            Sword.Parent.RegisterInBattle();
            Sword.Parent.EnteredBattle();
        }

        private void PlaceOnSpot()
        {
            // Index 1 is the pack's second enemy spot, so the pack needs at least two spots.
            var spot = _enemyPack.EnemySpots[1];
            _enemyPack.PlaceOnSpot(Parent, spot, true);
        }

        private void SetupBossEntity()
        {
            Parent.MinionEntity
                .AddTransform(transform)
                .ReplacePhase(BossPhase.First)
                .With(x => x.isBoss = true)
                .With(x => x.isEnteredFirstPhase = true);
        }

        private void SetupStartEndCast()
        {
            // Start and end of a cast are separate entities, so each one is handled by its own
            // system.
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isStartCast = true);

            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isEndCast = true);
        }

        private void SetupStartEndEmitEffects()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isStartEmitEffectsAbility = true);

            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isEndEmitEffectsAbility = true);
        }

        private void SetupPlayAbility()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isPlayAbility = true);
        }

        private void SetupSpawnAbility(IAffectable bossAffectable)
        {
            CreateBossEntity.AsBossAbility(bossAffectable)
                .ReplaceSpawnPoints(SpawnPoints)
                .With(x => x.isSpawnAbility = true);
        }

        private void SetupThrowDaggersAbility()
        {
            CreateBossEntity.AsBossAbility(Monster).ReplaceSpawnPoints(SpawnPoints).
                With(x => x.isThrowObjectsAbility = true);
        }

        private void SetupTeleport()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isTeleportAbility = true);

            foreach (TeleportPoint point in TeleportPoints)
            {
                // Only starting points begin active. The other points are inactive until something
                // changes their active state.
                CreateBossEntity.AsBossDependant()
                    .AddTeleportPoint(point)
                    .isActive = point.IsStartingPoint;
            }
            
            // The teleport animation's Custom2 event deals the teleport's strike.
            Parent.Conductor.Custom2Callback = CreateTeleportAttack;
        }

        private void CreateTeleportAttack()
        {
            // Follows the same winding-up, hit-impact, parry-check order as a bullet hit. Here the
            // attack is placed at a random point within the hero's body and has a fixed parry
            // window of 0.2.
            AttackEntity attackEntity = CreateAttackEntity.Empty()
                .WithNewId()
                .AddProducer(Parent.Monster)
                .AddOrigin(DamageOrigin.FastStrike)
                .AddWorldPosition(AttackBehaviour.RandomPositionWithinHeroBody())
                .AddFrontOrder(0)
                .AddStrikeSpritesPath(Parent.Monster.HitSpritesPath)
                .AddParryCheckDuration(0.2f)
                .AddDamage(TeleportAttackSettings.Damage)
                .Do(x => x.AddEffects(TeleportAttackSettings.Effects), !TeleportAttackSettings.Effects.IsNullOrEmpty())
                .Do(x => x.AddGuaranteedEffects(TeleportAttackSettings.GuaranteedEffects),
                    !TeleportAttackSettings.GuaranteedEffects.IsNullOrEmpty())
                .AddElement(Element.Physical)
                .With(x => x.isWindingUp = true)
                .With(x => x.isSimpleAttack = true);

            _attackBehaviour.HitImpact.ActivateDefault(attackEntity.Id);
            attackEntity.isWindingUp = false;
            attackEntity.isCheckingParry = true;
        }

        private void SetupAllyAbilities()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isAllyAttackAbility = true);

            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isAllyPlayAbility = true);

            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isAllyStartCast = true);

            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isAllyEndCast = true);
        }

        private void SetupAttacks()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isAttackAbility = true);
        }

        private void SubscribeConductor()
        {
            EnemyConductor conductor = Parent.Conductor;

            // All three cast-point events set the same flag, so the cast point counts as performed
            // whichever event the animation fires.
            conductor.Cast1PointCallback = () => Parent.MinionEntity.isPerformedCastPoint = true;
            conductor.Cast2PointCallback = () => Parent.MinionEntity.isPerformedCastPoint = true;
            conductor.Cast3PointCallback = () => Parent.MinionEntity.isPerformedCastPoint = true;
        }

        private void InterruptAbilityPicker() => _abilityPicker.Interrupt();

        public override void CleanUp()
        {
            base.CleanUp();
            // Unpausing undoes the pause from StopFighting so the picker is not left paused after
            // cleanup.
            _abilityPicker.Unpause();
            Parent.OnEnteredBattle -= EnterBattleAsBoss;
            Monster.Interrupted -= InterruptAbilityPicker;
            // A separate entity flagged for boss cleanup carries the monster, so other systems can
            // tear down its boss state.
            Assets.Entitas.CreateEntity.Empty().AddAffectable(Monster).isCleaningBossUp = true;
        }
    }
}
