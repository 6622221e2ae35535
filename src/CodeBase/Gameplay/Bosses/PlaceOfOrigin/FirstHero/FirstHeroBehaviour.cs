/*
 * Sets this monster up as an ability-driven boss. OnStart hooks battle entry, interruption and
 * death, starts both item channel visuals and gathers spawn points. Entering battle places the
 * monster, turns the parent's minion entity into the first-phase boss and creates a boss-ability
 * entity for each ability flag. It then disables the Arbiter, initializes the ability picker and
 * requests the first ability node. CleanUp resets the artifact and dice services, detaches the
 * named handlers and emits a cleaning entity for the monster.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using Gameplay.Bosses;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Gameplay.Bosses.PlaceOfOrigin;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroBehaviour : Assets.CodeBase.Gameplay.BehaviourModules.BehaviourModule
    {
        public AbilitySequenceGraph AbilitySequenceGraph;
        public ItemChannelVisuals ItemChannelVisuals;
        public GameObject AvatarSpawnPointContainer;
        public GameObject SpellItemSpawnPointContainer;
        public GameObject SpellSpawnPointContainer;
        public GameObject DaggerSpawnPointContainer;
        public ParryHintsConfig ParryHintsConfig;

        /// <summary>
        /// Cooldown duration given only to the solution-resolve ability.
        /// </summary>
        public float ResolveCooldown = 30f;

        private IBossAbilityPicker _abilityPicker;
        private EnemyPackController _enemyPack;
        private DiceProvider _diceProvider;

        /// <summary>
        /// Built once in OnStart and shared by the apply-effects, solution-resolve, spawn and
        /// throw-daggers abilities.
        /// </summary>
        private List<SpawnPoint> _allSpawnPoints;
        private FirstHeroAbilitySequenceGenerator _abilitySequenceGenerator;
        private ArtifactService _artifactService;

        /// <summary>
        /// Zenject calls this on injection. OnStart builds the sequence generator from
        /// _diceProvider, so injection has to happen before OnStart.
        /// </summary>
        [Inject]
        public void Construct(EnemyPackController enemyPack, IBossAbilityPicker bossAbilityPicker,
            DiceProvider diceProvider, ArtifactService artifactService)
        {
            _artifactService = artifactService;
            _diceProvider = diceProvider;
            _abilityPicker = bossAbilityPicker;
            _enemyPack = enemyPack;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // CleanUp detaches this handler, so a cleaned-up boss does not set itself up again.
            Parent.OnEnteredBattle += EnterBattleAsBoss;
            _abilitySequenceGenerator = new FirstHeroAbilitySequenceGenerator(_diceProvider, ParryHintsConfig);

            Monster.Interrupted += InterruptAbilityPicker;
            // Records in the player's dialog knowledge that this boss was defeated.
            Parent.MonsterKilled += e => { Player.Knowledge.Dialogs.PlaceOfOrigin.FirstHeroDefeated = true; };

            // StartChannel skips a channel that is already playing, so a second call here has no
            // effect.
            ItemChannelVisuals.StartBothItemChannels();

            // The list holds avatar points first, then spell item, spell and dagger points.
            // GetComponentsInChildren without arguments skips inactive objects, so only spawn
            // points active at start are collected.
            _allSpawnPoints =
                new List<SpawnPoint>(AvatarSpawnPointContainer.GetComponentsInChildren<SpawnPoint>())
                    .With(x => { x.AddRange(SpellItemSpawnPointContainer.GetComponentsInChildren<SpawnPoint>()); })
                    .With(x => { x.AddRange(SpellSpawnPointContainer.GetComponentsInChildren<SpawnPoint>()); })
                    .With(x => { x.AddRange(DaggerSpawnPointContainer.GetComponentsInChildren<SpawnPoint>()); });
        }

        public void RollRoom() =>
            _diceProvider.RollRoomDice();

        public void CloseRoomDice() =>
            _diceProvider.HideActiveScene();

        /// <summary>
        /// The monster is placed and marked as the boss before any ability entity exists. The
        /// next-node request is raised only after every ability entity is created and the picker
        /// holds the graph, generator and monster.
        /// </summary>
        private void EnterBattleAsBoss()
        {
            PlaceOnSpot();
            SetupBossEntity();
            SetupAttacks();

            SetupCast();
            SetupPlayAbility();
            SetupSpawnAbility();
            SetupApplyEffects();
            SetupThrowProjectile();
            SetupSolutionResolve();
            SetupThrowDaggersAbility();

            Parent.Arbiter.Disable();

            _abilityPicker.Initialize(AbilitySequenceGraph, _abilitySequenceGenerator, Monster);
            CreateBossEntity.Empty().isNextAbilityNodeRequest = true;
        }

        /// <summary>
        /// Start and end of a cast are separate ability entities, each carrying one flag.
        /// </summary>
        private void SetupCast()
        {
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isStartCast = true);

            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isEndCast = true);
        }

        private void SetupThrowProjectile() =>
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isThrowCustomProjectileAbility = true);

        /// <summary>
        /// AddSpawnPoints requires the component to be absent in Entitas, whereas
        /// ReplaceSpawnPoints below sets it either way.
        /// </summary>
        private void SetupApplyEffects() =>
            CreateBossEntity
                .AsBossAbility(Monster)
                .AddSpawnPoints(_allSpawnPoints)
                .With(x => x.isApplyEffectAbility = true);

        /// <summary>
        /// Unlike the other abilities, this one carries a cooldown duration and is created with its
        /// cooldown-up flag already set.
        /// </summary>
        private void SetupSolutionResolve() =>
            CreateBossEntity
                .AsBossAbility(Monster)
                .AddSpawnPoints(_allSpawnPoints)
                .AddCooldownDuration(ResolveCooldown)
                .With(x => x.isCooldownUp = true)
                .With(x => x.isSolutionResolveAbility = true);

        private void SetupPlayAbility() =>
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isPlayAbility = true);

        private void SetupSpawnAbility() =>
            CreateBossEntity
                .AsBossAbility(Monster)
                .ReplaceSpawnPoints(_allSpawnPoints)
                .With(x => x.isSpawnAbility = true);

        private void SetupThrowDaggersAbility() =>
            CreateBossEntity
                .AsBossAbility(Monster)
                .ReplaceSpawnPoints(_allSpawnPoints)
                .With(x => x.isThrowObjectsAbility = true);

        private void InterruptAbilityPicker() =>
            _abilityPicker.Interrupt();

        /// <summary>
        /// Uses the second entry of EnemySpots, so the pack needs at least two spots.
        /// </summary>
        private void PlaceOnSpot() =>
            _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1], true);

        private void SetupAttacks() =>
            CreateBossEntity
                .AsBossAbility(Monster)
                .With(x => x.isAttackAbility = true);

        /// <summary>
        /// Reuses the parent's existing minion entity instead of creating one. AddTransform fails
        /// in Entitas if the component is already present, so this must run only once per entity.
        /// FirstHeroBoss is a unique component, which is why this entity can later be found as
        /// firstHeroBossEntity.
        /// </summary>
        private void SetupBossEntity()
        {
            Parent
                .MinionEntity
                .AddTransform(transform)
                .ReplacePhase(BossPhase.First)
                .With(x => x.isBoss = true)
                .With(x => x.isFirstHeroBoss = true)
                .With(x => x.isEnteredFirstPhase = true);
        }

        /// <summary>
        /// The defeat lambda from OnStart is anonymous, so it is not detached here. The final
        /// entity pairs the monster as Affectable with the cleaning-boss-up flag.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
            _artifactService.ResetAll();
            _diceProvider.ResetAll();

            Monster.Interrupted -= InterruptAbilityPicker;
            Parent.OnEnteredBattle -= EnterBattleAsBoss;

            Assets.Entitas.CreateEntity
                .Empty()
                .AddAffectable(Monster)
                .isCleaningBossUp = true;
        }
    }
}
