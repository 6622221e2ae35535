/*
 * Sets up the Master of the Mill boss when its minion enters battle. The boss moves to its spot,
 * its Game entity is marked as the boss, the ability picker receives the sequence graph, and one
 * Boss-context entity per ability is created before a request asks for the first ability node. It
 * also wires the conductor's cast point to the entity, records the defeat in the player's dialog
 * knowledge, and on cleanup clears a player status and posts a cleanup request.
 */
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.Entitas;
using Common.Extensions;
using Common.Random;
using Gameplay.Bosses;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Behaviours;
using Gameplay.Bosses.Midgets;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using Mechanics.Conductors;
using UnityEngine;
using Zenject;
using Extensions = Assets.CodeBase.Common.Extensions.Extensions;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    public class MasterOfTheMillBehaviour : BehaviourModule
    {
        /// <summary>
        /// These are the instant effect types passed to the counter spell as the ones it mirrors.
        /// </summary>
        private readonly System.Collections.Generic.List<EffectTypeId>
            _knownInstantEffectsToCounter = new System.Collections.Generic.List<EffectTypeId>()
            {
                EffectTypeId.Lightning1, EffectTypeId.LightningStrikesTwice1, EffectTypeId.LightningStrikesTwice2,
            };

        public AbilitySequenceGraph AbilitySequenceGraph;

        public GameObject CounterSpellGuardSpawnPointContainer;
        public MinionController CounterSpellGuardPrefab;

        public GameObject LightningSpawnerContainer;
        /// <summary>
        /// Bounds for the lightning chance, copied onto a Boss entity for ArenaLightningsSystem to
        /// read.
        /// </summary>
        public float LightningProcMin;
        public float LightningProcMax;

        private EnemyPackController _enemyPack;
        private IBossAbilityPicker _abilityPicker;
        private System.Collections.Generic.List<Spawner> _lightningSpawners;

        [Inject]
        public void Construct(EnemyPackController enemyPack, IBossAbilityPicker bossAbilityPicker)
        {
            _abilityPicker = bossAbilityPicker;
            _enemyPack = enemyPack;
        }

        protected override void OnStart()
        {
            base.OnStart();
            
            SubscribeConductor();
            // Spawners are collected in OnStart but wrapped in a RandomPicker only at battle
            // entry, which is when ArenaLightningsSystem can first find them.
            _lightningSpawners = LightningSpawnerContainer.GetComponentsInChildren<Spawner>().ToList();

            // to spawn on spot in battle
            Parent.OnEnteredBattle += EnterBattleAsBoss;
            // The defeat is recorded in the player's dialog knowledge at the moment the monster is
            // killed.
            Parent.MonsterKilled += args => Player.Knowledge.Dialogs.OldMill.MasterOfTheMillDefeated = true;
        }

        private void SubscribeConductor()
        {
            // The animation conductor's cast point callback only raises isPerformedCastPoint on
            // the minion entity.
            Conductor.Cast1PointCallback = () => Parent.MinionEntity.isPerformedCastPoint = true;
        }

        private void EnterBattleAsBoss()
        {
            PlaceOnSpot();
            SetupBossEntity();
            // The arbiter is disabled before the picker is initialised with the sequence graph and
            // this monster.
            Parent.Arbiter.Disable();

            _abilityPicker.Initialize(AbilitySequenceGraph, Monster);

            SetupProjectiles();
            SetupCrowStorm();
            SetupCast();
            SetupWind();
            SetupApplyEffects();
            SetupLightningSpawners();

            // This comes after the picker and every ability entity are set up, so the first
            // requested node finds them in place. The request itself is a bare Boss entity.
            global::Gameplay.Bosses.Midgets.CreateBossEntity.Empty().isNextAbilityNodeRequest = true;
        }

        private void SetupLightningSpawners()
        {
            // Uses AsBossDependant rather than AsBossAbility, because this entity holds lightning
            // settings that ArenaLightningsSystem finds through its LightningSpawners component.
            CreateBossEntity.AsBossDependant()
                .AddLightningSpawners(new RandomPicker<Spawner>(_lightningSpawners))
                .AddLightningProcMin(LightningProcMin)
                .AddLightningProcMax(LightningProcMax);
        }

        private void SetupApplyEffects()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isApplyEffectAbility = true);
        }

        private void SetupCounterSpell()
        {
            // Configures a Radiance counter spell with these counters: RadianceAmplify as the
            // status counter with value 4 and amplification 4, and Lightning1 as the damage
            // counter with value 100. It mirrors no statuses, takes the known lightning effects as
            // mirrored instant effects, and uses the container's child transforms as guard spawn
            // points.
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isCounterSpellAbility = true)
                .With(x => x.isActive = true)
                .ReplaceActiveElement(Element.Radiance)
                .ReplaceBasicStatusCounter(EffectDescription.FromId(EffectTypeId.RadianceAmplify)
                    .With(x => x.Effect.Value = 4)
                    .With(x => x.Effect.ValueAmplification = 4))
                .ReplaceBasicDamageEffectCounter(EffectDescription.FromId(EffectTypeId.Lightning1)
                    .With(e => e.Effect.Value = 100))
                .ReplaceMirrorStatusCounters(new System.Collections.Generic.List<EffectTypeId>())
                .ReplaceMirrorInstantEffectCounters(_knownInstantEffectsToCounter)
                .ReplaceCounterSpellGuardSpawnPoints(CounterSpellGuardSpawnPointContainer.GetComponentsInChildrenOnly<Transform>()
                    .ToList())
                .ReplaceCounterSpellGuardPrefab(CounterSpellGuardPrefab);
        }

        private void SetupWind()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isChanneledBeamAbility = true);
        }

        private void SetupCast()
        {
            // Casting is split into three ability entities: start, end, and cast for a duration.
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isStartCast = true);
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isEndCast = true);

            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isCastForDurationAbility = true);
        }

        private void SetupCrowStorm()
        {
            // The crow storm is the only ability set up here with a cooldown duration, which is
            // 30.
            CreateBossEntity.AsBossAbility(Monster).AddCooldownDuration(30)
                .With(x => x.isCrowStormAbility = true);
        }

        private void SetupProjectiles()
        {
            CreateBossEntity.AsBossAbility(Monster)
                .With(x => x.isThrowCustomProjectileAbility = true);
        }

        private void SetupBossEntity()
        {
            // Adds the transform and first-phase markers to the existing minion entity instead of
            // creating a new one, so the boss remains the same Game entity the minion used.
            GameEntity e = Parent.MinionEntity
                .AddTransform(transform)
                .ReplacePhase(BossPhase.First)
                .With(x => x.isBoss = true)
                .With(x => x.isMasterOfTheMillBoss = true)
                .With(x => x.isEnteredFirstPhase = true);
        }

        private void PlaceOnSpot()
        {
            // Always uses the second enemy spot, keeping the position the boss stands at.
            _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1], positionStays: true);
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // Unapplies a FireStrokesOnAttack status on the player if one exists; the
            // null-conditional skips this otherwise.
            Player.Status(EffectTypeId.FireStrokesOnAttack)
                ?.With(x => x.isUnapplied = true);
            Parent.OnEnteredBattle -= EnterBattleAsBoss;
            
            // Cleanup of boss-side state is requested through a new entity that points at this
            // monster.
            CreateEntity.Empty().AddAffectable(Monster).isCleaningBossUp = true;
        }
    }
}
