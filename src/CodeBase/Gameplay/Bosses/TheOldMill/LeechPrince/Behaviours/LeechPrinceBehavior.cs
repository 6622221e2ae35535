/*
 * Sets the Leech Prince up as a boss once its battle starts: it places the monster, tags its
 * minion entity for the first phase, and creates one boss-context entity per ability, plus
 * dependant entities for summon and teleport points, from the serialized fields. It then disables
 * the arbiter, hands the node graph to the injected picker and requests the first ability node.
 * Animation frame callbacks become performed-attack, ability and cast-point flags on the minion
 * entity, and CleanUp unhooks events, returns the sky to normal and raises a boss cleanup flag.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Bosses.Common.Summon;
using CodeBase.Gameplay.Bosses.Common.Teleport;
using CodeBase.Gameplay.BehaviourModules;
using static CodeBase.Gameplay.Common.Extensions;
using Common;
using Gameplay.Bosses;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Gameplay.DirectedAttacks.Behaviors.Array;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.Behaviours
{
    public class LeechPrinceBehavior : BehaviourModule
    {
        private EnemyPackController _enemyPack;
        private IBossAbilityPicker _abilityPicker;

        [Header("Node Graph")] 
        public AbilitySequenceGraph AbilitySequenceGraph;
        
        [Header("Spawn")] 
        public List<SpawnPoint> SpawnPoints;
        
        [Header("Teleport")]
        public TeleportBehaviour TeleportBehaviour;
        public List<TeleportPoint> TeleportPoints;
        /// <summary>
        /// Prefabs instantiated just before each teleport; each must carry a TeleportProjectile
        /// component.
        /// </summary>
        public List<GameObject> OnTeleportProjectiles;
        public Transform OnTeleportProjectilesPoint;
        
        [Header("Summon")]
        public List<SummonPoint> SummonPoints;
        public GameObject SummonFxPrefab;
        public float SummonDelay;
        
        [Header("Spawn Ability")]
        public SpriteFX SpawnFxPrefab;
        
        [Header("Spawn Effect")] 
        public List<SpawnPoint> EffectSpawnPoints;
        
        [Header("Directed Attack Abilities")]
        public List<DirectedAttackArray> DirectedAttackArrays;

        private LeechPrinceArenaSky _sky;

        [Inject]
        public void Construct(
            EnemyPackController enemyPack,
            IBossAbilityPicker bossAbilityPicker,
            LeechPrinceArenaSky sky)
        {
            _sky = sky;
            _abilityPicker = bossAbilityPicker;
            _enemyPack = enemyPack;
        }

        protected override void OnStart()
        {
            base.OnStart();

            SubscribeConductor();
            
            // Boss setup waits for the battle entry event rather than running at start.
            Parent.OnEnteredBattle += EnterBattleAsBoss;
            // Records the defeat in the player's dialog knowledge whenever the monster is killed.
            Parent.MonsterKilled += (e) =>
            {
                Player.Knowledge.Dialogs.OldMill.LeechPrinceDefeated = true;
            };
        }
        
        private void EnterBattleAsBoss()
        {
            PlaceOnSpot();
            SetupBossEntity();
            SetupStartEndCast();
            SetupSummonAbility(Parent.MinionEntity.Affectable);
            SetupSpawnAbility(Parent.MinionEntity.Affectable);
            SetupBeamedAttacks();
            SetupThrowProjectile();
            SetupTeleport();
            SetupLifeDrain();
            SetupApplyEffectOnAbility();
            SetupApplyEffects();

            Parent.Arbiter.Disable();
            _abilityPicker.Initialize(AbilitySequenceGraph, Monster);
            
            TeleportBehaviour.OnBeforeTeleported += SpawnProjectilesBeforeTeleported;

            // An otherwise empty boss entity flagged isNextAbilityNodeRequest asks for the first
            // node; it is created last, after every ability entity exists and the picker has the
            // graph.
            CreateBossEntity
                .Empty()
                .isNextAbilityNodeRequest = true;
        }

        private void PlaceOnSpot()
        {
            // Uses the second spot of the pack, so EnemySpots needs at least two entries.
            _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1], true);
        }

        private void SetupBossEntity()
        {
            // Marks the minion entity as boss in the first phase and gives it this transform.
            Parent.MinionEntity.AddTransform(transform)
                .ReplacePhase(BossPhase.First)
                .With(x => x.isBoss = true)
                .With(x => x.isEnteredFirstPhase = true);
        }

        private void SetupApplyEffects()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .AddSpawnPoints(EffectSpawnPoints)
                .With(x => x.isApplyEffectAbility = true);
        }
        
        private void SetupSummonAbility(IAffectable bossAffectable)
        {
            CreateBossEntity.AsBossAbility(bossAffectable)
                .AddSummonFx(SummonFxPrefab)
                .AddDelayDuration(SummonDelay)
                .With(x => x.isAllySummonAbility = true);

            // One boss-dependant entity per summon point, pairing the point with its ally
            // position; an empty list yields none.
            foreach (var point in SummonPoints)
            {
                CreateBossEntity.AsBossDependant()
                    .AddSummonPoint(point)
                    .AddAllyPosition(point.Ally);
            }
            
            // A separate ability entity for ally attacks, created whether or not any summon point
            // exists.
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isAllyAttackAbility = true);
        }

        private void SetupStartEndCast()
        {
            // Cast start and end are two separate ability entities, each carrying only its flag.
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isStartCast = true);
            
            CreateBossEntity.AsBossAbility(Monster)
                    .With(x => x.isEndCast = true);
        }
        
        private void SetupSpawnAbility(IAffectable bossAffectable)
        {
            // Replace sets the spawn points whether or not the new entity already has that
            // component.
            CreateBossEntity.AsBossAbility(bossAffectable)
                .AddSpawnFx(SpawnFxPrefab)
                .ReplaceSpawnPoints(SpawnPoints)
                .With(x => x.isSpawnAbility = true);
        }
        
        private void SetupBeamedAttacks()
        {
            // The ability holds the whole array list; SetupBeamedAttackSystem picks one at random
            // each time the boss performs an attack.
            CreateBossEntity.AsBossAbility(Monster)
                .AddDirectedAttackArrays(DirectedAttackArrays)
                .With(x => x.isLeechPrinceBeamedAttacksAbility = true);
        }
        
        private void SetupThrowProjectile()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isThrowCustomProjectileAbility = true);
        }
        
        private void SetupTeleport()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isTeleportAbility = true);
            
            foreach (var point in TeleportPoints)
            {
                // isActive mirrors IsStartingPoint, so only starting points are active at first.
                CreateBossEntity.AsBossDependant()
                    .AddTeleportPoint(point)
                    .isActive = point.IsStartingPoint;
            }
        }
        
        private void SetupLifeDrain()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isApplyEffectOnCastPointAbility = true);
        }
        
        private void SetupApplyEffectOnAbility()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isApplyEffectOnAbility = true);
        }

        private void SpawnProjectilesBeforeTeleported()
        {
            // Runs from TeleportBehaviour's OnBeforeTeleported; a null or empty list spawns
            // nothing.
            if(OnTeleportProjectiles.IsNullOrEmpty())
                return;

            foreach (var projectile in OnTeleportProjectiles)
            {
                var projectileObject = Injected.Instantiate(projectile, OnTeleportProjectilesPoint.transform.position, Quaternion.identity)
                    .GetComponent<TeleportProjectile>();
                
                projectileObject.SetEffectProducer(Monster);
                // The destination is 1000 units along x from the projectile's local position,
                // toward the hero's side; e.g. hero x 5 and boss x 2 give sign +1, so a local x of
                // 3 targets 1003.
                projectileObject.SetDestination(projectileObject.transform.localPosition.AddX(DirectionByPlayerPos() * 1000.0f));
            }

            float DirectionByPlayerPos()
            {
                // Mathf.Sign returns 1 for zero, so a hero at the same x as the boss sends
                // projectiles toward positive x.
                return Mathf.Sign(Game.Hero.WorldPosition.x - Parent.WorldPosition.x);
            }
        }

        private void SubscribeConductor()
        {
            // Every damage frame sets isPerformedAttack, every ability frame isPerformedAbility
            // and every cast point isPerformedCastPoint on the minion entity; isPerformedAttack is
            // the flag SetupBeamedAttackSystem clears after spawning a beamed attack.
            var conductor = Parent.Conductor;
            conductor.DamageFrameCallback = () => { Parent.MinionEntity.isPerformedAttack = true; };
            conductor.Damage2FrameCallback = () => { Parent.MinionEntity.isPerformedAttack = true; };
            conductor.Ability1FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability2FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability3FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability4FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability5FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability6FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability7FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability8FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            conductor.Ability9FrameCallback = () => { Parent.MinionEntity.isPerformedAbility = true; };
            
            conductor.Cast1PointCallback = () => { Parent.MinionEntity.isPerformedCastPoint = true; };
            conductor.Cast2PointCallback = () => { Parent.MinionEntity.isPerformedCastPoint = true; };
            conductor.Cast3PointCallback = () => { Parent.MinionEntity.isPerformedCastPoint = true; };
            conductor.Cast4PointCallback = () => { Parent.MinionEntity.isPerformedCastPoint = true; };
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // Unhooks the battle entry and teleport handlers added at start and on entry.
            Parent.OnEnteredBattle -= EnterBattleAsBoss;
            TeleportBehaviour.OnBeforeTeleported -= SpawnProjectilesBeforeTeleported;

            // Unity's null check also skips a sky that has been destroyed.
            if (_sky)
            {
                _sky.LerpToNormal();
                _sky.ResetFlow();
            }

            // Raises the boss cleanup flag on a new entity that carries this monster as its
            // affectable.
            CreateEntity.Empty().AddAffectable(Monster).isCleaningBossUp = true;
        }
    }
}
