/*
 * Sets the dragon up as a boss and wires its animation events to its attacks. On entering battle
 * it moves to enemy spot 1 and flags its minion entity as the boss in phase one. It creates one
 * ability entity per attack, disables the arbiter, hands the ability graph to the picker and
 * requests the first ability node. Ability systems play conductor animations whose frame callbacks
 * land here: ability 1 drops bombs, ability 2 respawns a hanging pair, and custom 1 spawns a
 * poison crack. Each frame, swiftness scales ability durations, and CleanUp unhooks every callback
 * and posts a boss clean-up entity.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Gameplay.Bosses.Challenge.PaperDragon.Behaviours;
using Mechanics;
using UnityEngine;
using Zenject;

namespace Gameplay.Bosses.Challenge.PaperDragon
{
    public class PaperDragonBehaviour : BehaviourModule
    {
        /// <summary>
        /// Cooldown in seconds given to the bomb-drop ability entity.
        /// </summary>
        public float BombCooldown = 15f;

        public AbilitySequenceGraph AbilitySequenceGraph;

        /// <summary>
        /// Cooldown given to the channeled beam ability; it stays 0 unless set in the inspector.
        /// </summary>
        public float BeamCooldown;

        public HangedObjectSpawner HangedObjectSpawner;
        public SlimeBombSpawner SlimeBombSpawner;

        public Transform CrackStartPoint;

        public GameObject PoisonCrackPrefab;

        private IBossAbilityPicker _abilityPicker;
        private EnemyPackController _enemyPack;
        private CameraController _cameras;

        [Inject]
        public void Construct(EnemyPackController enemyPack, IBossAbilityPicker bossAbilityPicker,
            CameraController cameras)
        {
            _cameras = cameras;
            _abilityPicker = bossAbilityPicker;
            _enemyPack = enemyPack;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The boss setup waits for battle entry, while the animation callbacks are hooked
            // right away at start.
            Parent.OnEnteredBattle += EnterBattleAsBoss;

            Parent.Conductor.Ability1FrameCallback += DropBombs;
            Parent.Conductor.Ability2FrameCallback += RespawnHangedObjects;
            Parent.Conductor.Custom1Callback += SpawnGroundCrack;
        }

        public override void Update()
        {
            base.Update();
            // Applied again every frame, so changes to effective swiftness reach ability durations
            // without any extra event.
            _abilityPicker
                .SetDurationModifier(Monster
                    .MainStats[StatsMain.Swiftness]
                    .Effective);
        }

        private void DropBombs()
        {
            SlimeBombSpawner.Spawn();
        }

        private void RespawnHangedObjects()
        {
            HangedObjectSpawner.SpawnPair();
        }

        private void EnterBattleAsBoss()
        {
            PlaceOnSpot();

            SetupBossEntity();
            SetupDropBombs();
            SetupRopedObjectsRespawn();
            SetupAttacks();
            SetupApplyEffects();
            SetupThrowProjectile();
            SetupBeam();

            Parent.Arbiter.Disable();

            _abilityPicker.Initialize(AbilitySequenceGraph, Monster);

            Monster.State.ImmunityToEffects.Add(EffectTypeId.EnergyBeamDamage);

            // An empty boss entity flagged as a next-node request asks for the first ability. It
            // comes last, after the ability entities and the picker have been set up.
            CreateBossEntity
                .Empty()
                .isNextAbilityNodeRequest = true;
        }

        private void SetupDropBombs()
        {
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isDropBombsAbility = true)
                .AddCooldownDuration(BombCooldown)
                .With(x => x.isCooldownUp = true);
        }

        private void SetupRopedObjectsRespawn()
        {
            // This ability gets no cooldown duration here, and HangedObjectsSystem does not put it
            // on cooldown either.
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isHangedObjectsAbility = true);
        }

        private void SetupAttacks()
        {
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isAttackAbility = true);
        }

        private void SetupApplyEffects()
        {
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isApplyEffectAbility = true);
        }

        private void PlaceOnSpot()
        {
            // Uses the second spot in EnemySpots, so the pack needs at least two spots.
            _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1]);
        }

        private void SetupBossEntity()
        {
            // The minion entity itself becomes the boss entity, carrying its transform and game
            // object, and starts in the first phase.
            Parent.MinionEntity
                .AddTransform(transform)
                .ReplacePhase(BossPhase.First)
                .AddGameObj(gameObject)
                .With(x => x.isBoss = true)
                .With(x => x.isPaperDragonBoss = true)
                .With(x => x.isEnteredFirstPhase = true);
        }

        private void SetupThrowProjectile()
        {
            // Two separate ability entities are created: one for the regular projectile and one
            // for the custom projectile.
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isThrowProjectileAbility = true);

            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isThrowCustomProjectileAbility = true);
        }

        private void SetupBeam()
        {
            // The beam ability starts with its cooldown up; CastBeamSystem fires it only once it
            // also carries a Delay.
            CreateBossEntity
                .AsBossAbility(Monster)
                .AddCooldownDuration(BeamCooldown)
                .With(x => x.isCooldownUp = true)
                .With(x => x.isChanneledBeamAbility = true);
        }

        private void SpawnGroundCrack()
        {
            Injected.Instantiate(PoisonCrackPrefab, CrackStartPoint.position, Quaternion.identity);
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // Any ongoing constant camera shake is stopped when the boss is cleaned up.
            _cameras.StopConstantShaking();

            Parent.Conductor.Ability1FrameCallback -= DropBombs;
            Parent.Conductor.Ability2FrameCallback -= RespawnHangedObjects;
            Parent.Conductor.Custom1Callback -= SpawnGroundCrack;

            Parent.OnEnteredBattle -= EnterBattleAsBoss;

            // The clean-up request carries the monster as its Affectable, so whatever handles it
            // can identify the boss.
            CreateEntity
                .Empty()
                .AddAffectable(Monster)
                .isCleaningBossUp = true;
        }
    }
}
