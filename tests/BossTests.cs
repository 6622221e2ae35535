/*
 * Drives the game's boss features through its running systems on the shared location. Each test
 * sets up a boss in the location's pack and gives it the entities, components or one-node ability
 * scenario that its feature reads. It then runs engine frames and checks the animator, entities or
 * objects that result. Most tests call Boss first, then StartScenario when a scenario is needed,
 * and finish with CleanUp, which requests the boss cleanup and runs frames. Each test also
 * destroys the objects it made, because the location and the Entitas contexts stay alive across
 * tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.PlayerInput.Commands;
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using CodeBase.Gameplay.Common;
using CodeBase.Gameplay;
using Common.Random;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.Challenge.ElementSpider;
using Gameplay.Bosses.Common;
using Gameplay.Bosses.Magician.Behaviours;
using Gameplay.Bosses.Midgets;
using Gameplay.Bosses.PhaseConditions;
using Gameplay.Bosses.PlaceOfOrigin;
using Gameplay.Bosses;
using Gameplay.DirectedAttacks.Behaviors.Array;
using Gameplay.DirectedAttacks.Behaviors;
using Gameplay.EffectProcessing;
using Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BossTests
    {
        /// <summary>
        /// Reflection handle on AbilityNode's private _id field. Graph stores the node's
        /// BossAbility there. If the field is renamed, GetField gives null and every Graph call
        /// throws.
        /// </summary>
        private static readonly FieldInfo NodeId = typeof(AbilityNode).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>A graph of one base sequence: a node of the given ability, as the scenario assets hold it.</summary>
        private static AbilitySequenceGraph Graph(BossAbility ability, float duration = 1f, System.Type node = null)
        {
            // AddNode creates the single node of the given type, SequenceNode unless a subtype is
            // passed. With sets its Duration, and the same node then gets the ability as its id.
            // For example, Graph(BossAbility.Summon, 5f, typeof(SummonNode)) yields one SummonNode
            // with duration 5 and id Summon. Callers that need node-specific fields cast
            // graph.nodes[0].
            var graph = ScriptableObject.CreateInstance<AbilitySequenceGraph>();
            NodeId.SetValue(((SequenceNode)graph.AddNode(node ?? typeof(SequenceNode))).With(x => x.Duration = duration), ability);
            return graph;
        }

        /// <summary>
        /// The pack's private array of its spots' local positions. ArenaSpots rewrites it together
        /// with EnemySpots, so both keep the same length and order.
        /// </summary>
        private static readonly FieldInfo DefaultSpots = typeof(EnemyPackController).GetField("_defaultSpotLocalPositions", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>The pack's spots as a boss arena holds them (bosses stand on spot 1); the previous spots are handed back.</summary>
        private static Transform[] ArenaSpots(EnemyPackController pack, params Transform[] spots)
        {
            // The array that was replaced is returned so the caller can put it back later by
            // calling ArenaSpots again with it.
            Transform[] previous = pack.EnemySpots;
            pack.EnemySpots = spots;
            DefaultSpots.SetValue(pack, spots.Select(x => x.localPosition).ToArray());
            return previous;
        }

        [Fact]
        public void MagicianRunsItsScenarioChangesPhaseWithHpAndIsCleanedUpOnDeath()
        {
            EnemyPackController pack = Location.PackWithSpot();
            // Spot 0 stays the pack's own first spot, and a new Spot2 is made as spot 1. The array
            // handed back is the pack's earlier spots, which the end of the test restores.
            Transform[] spots = ArenaSpots(pack, pack.EnemySpots[0], new GameObject("Spot2").transform);
            // The magician of its data, with the behaviours its prefab holds.
            MinionController boss = pack.SetupRegisteredAndActivate(Repo.Enemies.Get(MonsterTypeId.Magician).AddSimpleBehaviour<BossBehaviour>().AddSimpleBehaviour<MagicianBehavior>(), pack.transform, false, false);
            // Only one condition applies: at an HP ratio of 0.5 the boss moves to Second. Later
            // 60% of max HP is removed, leaving 40%, which is below the threshold.
            boss.GetComponent<BossBehaviour>().PhaseConditions = new List<HpPhaseCondition> { new HpPhaseCondition { Phase = BossPhase.Second, HpThreshold = 0.5f } };
            // The scenario is a single MagicianDisappear node, so that is the ability the picker
            // hands out first.
            boss.GetComponent<MagicianBehavior>().AbilitySequenceGraph = Graph(BossAbility.MagicianDisappear);

            pack.EnterBattle("Magician", null, false);
            // The wait stops early once the callback is set. The wait alone fails nothing, so the
            // Assert that follows reports a timeout.
            Location.RunFramesUntil(() => boss.Conductor.Ability1FrameCallback != null, 100);
            Assert.NotNull(boss.Conductor.Ability1FrameCallback); // DisappearSystem plays the ability picked for the node
            Assert.NotNull(boss.EnemyUI.GetBossBars()); // its data makes it a boss
            GameEntity bossEntity = boss.MinionEntity;
            // A fresh boss starts in First, which gives the phase change something to compare
            // against.
            Assert.Equal(BossPhase.First, bossEntity.Phase);

            // A negative change of 0.6 × the effective max HP. With a max of 100, the boss drops
            // from 100 to 40, a ratio of 0.4, so one frame is enough to reach Second.
            boss.Monster.ModifyCurrentHp(-0.6f * boss.Monster.MaxHp.Effective);
            Location.RunFrames(1);
            Assert.Equal(BossPhase.Second, bossEntity.Phase);

            boss.KillMonster();
            // Five frames let the death cleanup run. After that no BossDependant entity may remain
            // and the battle must be over.
            Location.RunFrames(5);
            Assert.Empty(Contexts.sharedInstance.boss.GetGroup(BossMatcher.BossDependant).GetEntities());
            Assert.False(Location.Resolve<Battle>().HasBegan);
            // ArenaSpots restores the pack's earlier spots and hands back this test's pair, whose
            // index 1 is Spot2.
            Object.Destroy(ArenaSpots(pack, spots)[1].gameObject);
        }

        /// <summary>The boss of its data in the pack, flagged as the boss of its feature.</summary>
        private static MinionController Boss(string bossFlag, Monster monster)
        {
            Location.RunFrames(1); // the location's systems run, so they collect the scenario's first request
            // The pack comes from the location's container, not from a new object, so every boss
            // stands in the same shared pack.
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            MinionController boss = pack.SetupRegisteredAndActivate(monster, pack.transform, false, false);
            // bossFlag names a bool property of GameEntity such as isMidgetBoss. A misspelt name
            // makes GetProperty return null, and the SetValue call then throws.
            typeof(GameEntity).GetProperty(bossFlag).SetValue(boss.MinionEntity, true);
            return boss;
        }

        /// <summary>The boss's ability scenario started as its behaviour starts it on entering battle: a boss, the picker initialized, the first node requested.</summary>
        private static void StartScenario(MinionController boss, AbilitySequenceGraph graph)
        {
            // isBoss is set even when Boss already set a feature flag. The picker receives the
            // graph and the boss's monster before the empty boss entity carries the next-node
            // request.
            boss.MinionEntity.isBoss = true;
            Location.Resolve<IBossAbilityPicker>().Initialize(graph, boss.Monster);
            CreateBossEntity.Empty().isNextAbilityNodeRequest = true;
        }

        /// <summary>The cleanup the boss behaviours request on their cleanup, which also ends the battle.</summary>
        private static void CleanUp(MinionController boss)
        {
            // The Affectable identifies which boss to clean up. The five frames let the cleanup
            // finish before the test destroys its own objects.
            CreateEntity.Empty().AddAffectable(boss.Monster).isCleaningBossUp = true;
            Location.RunFrames(5);
        }

        /// <summary>
        /// A boss of each feature, its ability scenario one node of its ability: the picker readies
        /// the ability and the feature's system runs it (takes it out of Ready while it stays active).
        /// </summary>
        [Theory]
        [InlineData(MonsterTypeId.MidgetBoss, BossAbility.MidgetBossPikes, "isPikeAttackAbility", "isMidgetBoss")]
        [InlineData(MonsterTypeId.ElectricTwinsBoss, BossAbility.ElectricTwinsActivateFields, "isActivateFieldsAbility", "isElectricTwinsBoss")]
        [InlineData(MonsterTypeId.PaperDragon, BossAbility.PaperDragonDropBombs, "isDropBombsAbility", "isPaperDragonBoss")]
        [InlineData(MonsterTypeId.WitchHunterStorgz, BossAbility.WitchhunterUltimateSword, "isUltimateSwordAbility", "isBoss")]
        public void BossFeatureRunsTheAbilityPickedFromItsScenario(MonsterTypeId typeId, BossAbility ability, string abilityFlag, string bossFlag)
        {
            MinionController boss = Boss(bossFlag, Repo.Enemies.Get(typeId));
            // The monster's boss-ability entity gets a cooldown of 1. The theory row's
            // abilityFlag, for example isPikeAttackAbility, is then set on it by reflection.
            BossEntity entity = boss.Monster.AsBossAbility().AddCooldownDuration(1f);
            typeof(BossEntity).GetProperty(abilityFlag).SetValue(entity, true);

            StartScenario(boss, Graph(ability));
            // Two frames cover the node request and the feature's own run of the ability.
            Location.RunFrames(2);

            // Active but no longer Ready shows that the feature's system took up the ability the
            // picker readied.
            Assert.True(entity.isActiveAbility && !entity.isReady);
            CleanUp(boss);
            // CleanUp also disables the ability entity, so it does not linger into later rows of
            // the theory.
            Assert.False(entity.isEnabled);
        }

        [Fact]
        public void ABossCastingForADurationEndsTheCastOfItsAbilitysIndex()
        {
            MinionController boss = Boss("isBoss", Repo.Enemies.Get(MonsterTypeId.Magician));
            // A boss-dependant entity with cast index 2 and a cast duration of 0.1, flagged as an
            // active, ready, cast-for-duration ability.
            CreateBossEntity.AsBossDependant().AddCastIndex(2).AddCastDuration(0.1f)
                .With(x => x.isCastForDurationAbility = true).With(x => x.isActiveAbility = true).With(x => x.isReady = true);
            // The conductor's animator is private, so it is read by reflection to inspect its
            // parameters.
            var animator = (Animator)typeof(EnemyConductor).GetField("_animator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(boss.Conductor);

            Location.RunFrames(2);
            // Cast index 2 drives the animator bool IsCasting2. For example, an index of 3 would
            // have to show up as IsCasting3.
            Assert.True(animator.GetBool("IsCasting2"));
            Location.RunFrames(10);

            // The ten further frames are expected to outlast the 0.1 duration. After them the cast
            // bool is off and the minion's CastIndex is removed.
            Assert.False(animator.GetBool("IsCasting2"));
            Assert.False(boss.MinionEntity.hasCastIndex);
            CleanUp(boss);
        }

        [Fact]
        public void MidgetBossDropsAFireballNearTheHeroWhenItsBubbleIsHit()
        {
            MinionController boss = Boss("isMidgetBoss", Repo.Enemies.Get(MonsterTypeId.MidgetBoss));
            var prefabs = new GameObject("Prefabs");
            // The Prefabs parent is inactive, so the Fireball template under it stays inactive.
            // FindObjectsOfType without includeInactive then finds only a spawned fireball.
            prefabs.SetActive(false);
            var setup = new GameObject("Setup").AddComponent<Gameplay.Bosses.Midgets.Behaviours.MidgetBossSetup>();
            setup.FireballPref = new GameObject("Fireball").With(x => x.transform.SetParent(prefabs.transform)).AddComponent<Rigidbody2D>().gameObject.AddComponent<BoxCollider2D>().gameObject.AddComponent<Gameplay.Projectiles.Views.Projectile>();
            // With OnReach set to Destroy, the landed fireball removes itself, which the later
            // Assert.False relies on.
            setup.FireballPref.OnReach = Gameplay.Projectiles.Views.Reached.Destroy;
            CreateBossEntity.AsBossDependant().AddMidgetBossSetup(setup); // as the boss's first phase sets it up
            // The hero's x before the drop, used as the origin for the fireball's allowed x range.
            float heroX = Location.Hero.WorldPosition.x;

            CreateBossEntity.Empty().AddWorldPosition(new Vector3(0, 8)).isProjectileReadyToFall = true; // as its bubble trigger asks when a bubble enters it
            Location.RunFrames(10);

            // Exactly one live projectile named Fireball must exist. Its x must lie between 0.5
            // before and 4 past the hero, and its y between -2 and 7.9, which is below the
            // request's height of 8.
            var fireball = Assert.Single(Object.FindObjectsOfType<Gameplay.Projectiles.Views.Projectile>(), x => x.name.StartsWith("Fireball"));
            Assert.InRange(fireball.transform.position.x - heroX, -0.5f, 4f);
            Assert.InRange(fireball.transform.position.y, -2f, 7.9f);
            // The fall request entity is consumed once the fireball is made.
            Assert.Empty(Contexts.sharedInstance.boss.GetGroup(BossMatcher.ProjectileReadyToFall).GetEntities());
            fireball.OnTriggerEnter2D(new GameObject("Floor") { layer = LayerMask.NameToLayer("FloorHit") }.AddComponent<BoxCollider2D>()); // it lands, as the engine sends
            Location.RunFrames(2);
            // Assert.False on a UnityEngine.Object uses Unity's overloaded bool conversion, which
            // is false once the object is destroyed.
            Assert.False(fireball); // and explodes
            CleanUp(boss);
            Object.Destroy(setup.gameObject);
            Object.Destroy(prefabs);
        }

        [Fact]
        public void MidgetBossPlacesTheLastHitOnlyOnASacrificeItKilledItself()
        {
            MinionController boss = Boss("isMidgetBoss", Repo.Enemies.Get(MonsterTypeId.MidgetBoss));
            // Each call makes a fresh summoned monster, records killer as its last damage source,
            // kills it and runs one frame. It then reports SuppressDeathFx.
            bool KilledBy(Assets.CodeBase.Gameplay.Mechanics.IAffectable killer)
            {
                MinionController sacrifice = Location.Monster().With(x => x.MinionEntity.isSummon = true); // as the boss summons it
                sacrifice.MinionEntity.ReplaceLastDamageSource(new Gameplay.Combat.Attacks.LastDamageSource(killer, 0, default));
                sacrifice.KillMonster();
                Location.RunFrames(1);
                return sacrifice.SuppressDeathFx; // the boss's last hit plays its blood pool instead of the death effect
            }

            // A sacrifice killed by the hero keeps its death effect. Only the boss's own kill
            // suppresses it.
            Assert.False(KilledBy(Location.Hero.HeroEntity.Affectable));
            Assert.True(KilledBy(boss.Monster));
            CleanUp(boss);
        }

        [Fact]
        public void MidgetBossOfItsDataSurvivesTheHerosBlowAndEntersItsSecondPhaseUnderHalfItsHp()
        {
            MinionController boss = Boss("isMidgetBoss", Repo.Enemies.Get(MonsterTypeId.MidgetBoss));
            // A pointer-enter with no event data and one frame give a cursor world position to put
            // the boss at.
            Location.Resolve<Battle>().OnPointerEnter(null);
            Location.RunFrames(1);
            boss.transform.position = (Vector2)Assets.CodeBase.View.UI.Cursor.CursorWorldPosition; // under the pointer, as Location.Monster stands
            var gear = Location.Resolve<GearController>();
            // The cuff's min and max damage are both set to 100, so every blow deals the same
            // fixed damage.
            gear.TryAddItem(Repo.Items.Get(ItemPrototypeId.UnclesCuff).With(x => x.Stats[StatsMain.MinDamage] = x.Stats[StatsMain.MaxDamage] = 100), out _); // a stronger hero's cuff, so a few of its blows take the boss under half its HP

            new FastAttackCommand().Execute(Location.Hero);
            // The wait ends at the first HP the boss loses.
            Location.RunFramesUntil(() => boss.Monster.CurrentHp < boss.Monster.MaxHp.Effective, 60);
            // At least 1 HP left and less than max means the first blow landed and was not lethal.
            Assert.InRange(boss.Monster.CurrentHp, 1, boss.Monster.MaxHp.Effective - 1); // it survives the blow
            // The wait runs up to 600 frames and ends at whichever comes first, the second phase
            // or death. Only the second phase passes.
            Location.RunFramesUntil(() => boss.MinionEntity.isEnteredSecondPhase || boss.Monster.IsDead, 600);
            Location.Hero.StopAttacking();

            Assert.True(boss.MinionEntity.isEnteredSecondPhase && !boss.Monster.IsDead);
            // Removing the cuff gives later tests the hero's usual damage back.
            gear.RemoveItem(ItemPrototypeId.UnclesCuff);
            CleanUp(boss);
        }

        [Fact]
        public void LeechPrinceBeamsADirectedAttackOnEachAttackWhileItsBeamedAttacksRun()
        {
            // Only the isBoss flag is set, since that is the only flag the leech prince carries.
            MinionController boss = Boss("isBoss", Repo.Enemies.Get(MonsterTypeId.LeechPrince)); // the leech prince is flagged a boss only
            var array = new GameObject("Beams").AddComponent<DirectedAttackArray>();
            DirectedAttackSetup beam = array.gameObject.AddComponent<DirectedAttackSetup>();
            // One ArrayAttack holds the beam setup. The array list then goes onto the boss-ability
            // entity together with the beamed-attacks flag.
            array.Attacks = new List<ArrayAttack> { new ArrayAttack(beam, 10f) };
            boss.Monster.AsBossAbility().AddDirectedAttackArrays(new List<DirectedAttackArray> { array }).isLeechPrinceBeamedAttacksAbility = true;
            // The node lasts 5, long enough for the beamed attacks to still be running on the next
            // frames.
            StartScenario(boss, Graph(BossAbility.LeechPrinceBeamedAttacks, 5f));
            Location.RunFrames(1);

            // The flag is set as the boss's own attack would set it.
            boss.MinionEntity.isPerformedAttack = true;
            Location.RunFrames(1);

            // The flag is consumed within one frame, and some game entity now carries this exact
            // beam setup.
            Assert.False(boss.MinionEntity.isPerformedAttack);
            Assert.Contains(Contexts.sharedInstance.game.GetEntities(), x => x.hasDirectedAttackSetup && x.DirectedAttackSetup == beam);
            CleanUp(boss);
            Object.Destroy(array.gameObject);
        }

        [Fact]
        public void ADirectedAttackAppearsAtItsStartAndMovesToItsStartPosition()
        {
            // A frame runs first, so systems left over from the previous test settle before
            // anything is built.
            Location.RunFrames(1);
            var prefabs = new GameObject("DirectedAttackPrefabs");
            // Inactive parent for the start and marker templates, so only their spawned copies are
            // active.
            prefabs.SetActive(false);
            var array = new GameObject("Pikes").AddComponent<DirectedAttackArray>();
            DirectedAttackSetup pike = array.gameObject.AddComponent<DirectedAttackSetup>();
            pike.Start = new GameObject("Start").AddComponent<AttackStartSetup>();
            pike.Start.transform.position = new Vector3(0, 5);
            pike.Start.StartPosition = new GameObject("StartPosition").transform;
            // The start appears at (0, 5) and must end at its StartPosition (3, 5).
            pike.Start.StartPosition.position = new Vector3(3, 5);
            pike.Start.Prefab = new GameObject("PikeStart").With(x => x.transform.SetParent(prefabs.transform)).AddComponent<DirectedAttackStart>();
            pike.Start.Delay = 100f; // the pike itself is not thrown in the test
            pike.ImpactMarker = new GameObject("Impact").AddComponent<ImpactMarkerSetup>();
            pike.ImpactMarker.Prefab = new GameObject("Marker").With(x => x.transform.SetParent(prefabs.transform)).AddComponent<ImpactMarker>();
            // The array holds a single attack: the pike.
            array.Attacks = new List<ArrayAttack> { new ArrayAttack(pike, 0f) };

            CreateEntity.Empty().AddProducer(Location.Player).AddDirectedAttackArray(array); // its start and marker go under the producer's appearance, here the hero's
            Location.RunFrames(2);

            // Exactly one start lies under the hero, and after two frames it stands on
            // StartPosition.
            DirectedAttackStart start = Assert.Single(Location.Hero.GetComponentsInChildren<DirectedAttackStart>());
            Assert.Equal(new Vector3(3, 5), start.transform.position);
            // Everything made here is destroyed, including any impact markers spawned under the
            // hero. Unity destroys objects at the end of a frame, hence the extra frame
            // afterwards.
            foreach (Component made in new Component[] { start, array, pike.Start, pike.Start.StartPosition, pike.ImpactMarker }.Concat(Location.Hero.GetComponentsInChildren<ImpactMarker>()))
                Object.Destroy(made.gameObject);
            Object.Destroy(prefabs);
            Location.RunFrames(1);
        }

        [Fact]
        public void MasterOfTheMillsLightningsStopWhileItsCrowStormRuns()
        {
            MinionController boss = Boss("isMasterOfTheMillBoss", Repo.Enemies.Get(MonsterTypeId.MasterOfTheMill));
            // The spawner counts each spawn through its Spawned event, giving a count of strikes.
            var spawner = new GameObject("Lightnings").AddComponent<Spawner>();
            spawner.Prefab = new GameObject("Lightning");
            int strikes = 0;
            spawner.Spawned += _ => strikes++;
            // Lightning proc min and max are both 1, so strikes are due at a fixed interval. The
            // crow storm's cooldown of 30 keeps it from starting by itself during the wait.
            CreateBossEntity.AsBossDependant().AddLightningSpawners(new RandomPicker<Spawner>(new List<Spawner> { spawner })).AddLightningProcMin(1f).AddLightningProcMax(1f);
            boss.Monster.AsBossAbility().AddCooldownDuration(30f).isCrowStormAbility = true;
            // Up to 120 frames to see a first strike, which shows the lightnings run before the
            // storm.
            Location.RunFramesUntil(() => strikes > 0, 120);
            Assert.True(strikes > 0);

            StartScenario(boss, Graph(BossAbility.MasterOfTheMillCrowStorm, 10f));
            Location.RunFrames(1);
            // The counter is reset after the storm node, which lasts 10, has started, so only
            // strikes during the storm count.
            strikes = 0;
            Location.RunFrames(120);
            // 120 frames without a strike while the storm runs.
            Assert.Equal(0, strikes);
            CleanUp(boss);
            Object.Destroy(spawner.gameObject);
            Object.Destroy(spawner.Prefab);
        }

        [Fact]
        public void TormentressFiresTheShrapnelOfItsShotNodeAtTheHero()
        {
            MinionController boss = Boss("isTormentressBoss", Repo.Enemies.Get(MonsterTypeId.Tormentress).AddSimpleBehaviour<ShrapnelShotBehaviour>());
            var shrapnel = new GameObject("Shrapnel").AddComponent<ApplyEffectOnEvent>();
            // The shrapnel template is inactive, so only the spawned copy takes part, and that
            // copy is told apart from the template below.
            shrapnel.gameObject.SetActive(false);
            boss.GetBehaviour<ShrapnelShotBehaviour>().ShrapnelPrefab = shrapnel.gameObject;
            var effects = new List<EffectDescription> { EffectDescription.FromId(EffectTypeId.Bleed) };
            boss.Monster.AsBossAbility().isShrapnelShotAbility = true;
            SpriteRenderer body = Location.Hero.Conductor.BodyRenderer;
            body.sprite = new Sprite(); // the hero's animation shows a sprite, the shrapnel falls at its bottom
            AbilitySequenceGraph graph = Graph(BossAbility.TormentressShrapnel, 1f, typeof(ShrapnelShotNode));
            ((ShrapnelShotNode)graph.nodes[0]).Effects = effects;
            StartScenario(boss, graph);

            // Three frames: the node is requested, the shot is fired and the shrapnel is spawned.
            Location.RunFrames(3);

            // FindObjectsOfType(true) also returns inactive objects, so the template is excluded
            // by reference.
            ApplyEffectOnEvent shot = Assert.Single(Object.FindObjectsOfType<ApplyEffectOnEvent>(true), x => x != shrapnel && x.name.StartsWith("Shrapnel"));
            // xUnit compares the two lists element by element.
            Assert.Equal(effects, shot.Effects);
            CleanUp(boss);
            Object.Destroy(shot.gameObject);
            Object.Destroy(shrapnel.gameObject);
            // Clearing the sprite leaves the hero's renderer as it was before this test.
            body.sprite = null;
        }

        [Fact]
        public void ElementSpidersParriedLegAttackBuildsItsElementUpOnTheSpider()
        {
            MinionController boss = Boss("isElementSpiderBoss", Repo.Enemies.Get(MonsterTypeId.ElementSpider).AddSimpleBehaviour<ElementSpiderAttackBehaviour>());
            var spider = new GameObject("Spider");
            // Inactive holder for the spider behaviour. Its chosen leg, Ice, decides which buildup
            // a parry adds.
            spider.SetActive(false);
            boss.GetBehaviour<ElementSpiderAttackBehaviour>().SpiderBehaviour = spider.AddComponent<ElementSpiderBehaviour>().With(x => x.ChosenLeg = ElementalLeg.Ice);
            // Ability index 1 flagged as an attack ability, run by an AttackNode of length 5.
            boss.Monster.AsBossAbility().AddIndex(1).isAttackAbility = true;
            StartScenario(boss, Graph(BossAbility.Attack, 5f, typeof(AttackNode)));
            Location.RunFrames(2);

            // The attack started by the ability, set up as on its animation's active frame (the prefab's hit impact aside).
            var attack = (AttackEntity)typeof(ElementSpiderAttackBehaviour).GetMethod("SetupAttackEntity", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(boss.GetBehaviour<ElementSpiderAttackBehaviour>(), null);
            // Marking the attack parried is what triggers the buildup on the spider.
            attack.isParried = true;
            boss.MinionEntity.With(x => x.RemoveBuildupDisplay(), when: boss.MinionEntity.hasBuildupDisplay); // its display is a placeholder without the asset's icons and colours
            Location.RunFrames(1);

            // With the Ice leg, the parry yields a SpiderIceBuildup effect entity targeting the
            // boss's monster.
            Assert.Contains(Contexts.sharedInstance.effect.GetEntities(), x => x.hasPrototype && x.Prototype == EffectTypeId.SpiderIceBuildup && x.Target == boss.Monster);
            CleanUp(boss);
            Object.Destroy(spider);
        }

        [Fact]
        public void FirstHeroResolvesASolutionDiceAtTheSpawnPointOfItsNode()
        {
            MinionController boss = Boss("isFirstHeroBoss", Repo.Enemies.Get(MonsterTypeId.FirstHero));
            var dice = new GameObject("Dice");
            // The inactive Dice object doubles as its own solution prefab, so it is excluded when
            // the rolled copy is looked up.
            dice.SetActive(false);
            var installer = dice.AddComponent<DiceInstaller>();
            installer.DiceProvider = dice.AddComponent<DiceProvider>().With(x => x.SolutionPrefab = dice);
            installer.ArtifactService = dice.AddComponent<ArtifactService>();
            dice.AddComponent<DiceSolutionRoller>();
            // The installer is injected first, then InstallBindings and Initialize are called by
            // hand in that order.
            Location.Container.Inject(installer);
            installer.InstallBindings();
            installer.Initialize();
            var point = new GameObject("Point").AddComponent<SpawnPoint>().With(x => x.Id = SpawnPointId.Three);
            // Spawn point Three at (4, 2). The node below names the same id, so the solution must
            // appear there.
            point.transform.position = new Vector3(4f, 2f);
            boss.Monster.AsBossAbility().AddSpawnPoints(new List<SpawnPoint> { point }).AddCooldownDuration(1f).isSolutionResolveAbility = true;
            AbilitySequenceGraph graph = Graph(BossAbility.FirstHeroSolutionResolve, 5f, typeof(SolutionResolveNode));
            ((SolutionResolveNode)graph.nodes[0]).SpawnPointId = SpawnPointId.Three;
            StartScenario(boss, graph);

            Location.RunFrames(2);

            // The one roller found, counting inactive objects too, that is not on the template
            // must stand at the point's position.
            DiceSolutionRoller solution = Assert.Single(Object.FindObjectsOfType<DiceSolutionRoller>(true), x => x.gameObject != dice);
            Assert.Equal(new Vector3(4f, 2f), solution.transform.position);
            // A boss entity flagged isSolution shows that the solution was registered.
            Assert.Contains(Contexts.sharedInstance.boss.GetEntities(), x => x.isSolution);
            CleanUp(boss);
            Object.Destroy(solution.gameObject);
            Object.Destroy(point.gameObject);
            Object.Destroy(dice);
        }

        [Fact]
        public void EachOfTwoBossesPlaysTheSummonOfItsScenario()
        {
            // Two bosses built straight from new Monsters, each with 100, and both flagged isBoss.
            MinionController boss = Boss("isBoss", new Monster("Boss", 100f));
            MinionController twin = Boss("isBoss", new Monster("Twin", 100f));
            var point = new GameObject("SummonPoint").AddComponent<CodeBase.Gameplay.Bosses.Common.Summon.SummonPoint>();
            // One summon point at AllyPosition.None. Only the first boss gets the summon ability
            // and the scenario.
            CreateBossEntity.AsBossDependant().AddSummonPoint(point).AddAllyPosition(CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition.None); // a vacant spot, as the boss sets its summon points up
            BossEntity summon = boss.Monster.AsBossAbility().With(x => x.isAllySummonAbility = true);
            StartScenario(boss, Graph(BossAbility.Summon, 5f, typeof(SummonNode)));

            Location.RunFrames(2);

            // Both animators show Ability1, although only the first boss started the scenario. The
            // summon ability entity is left without an Index.
            Assert.True(boss.Conductor.Animator.GetBool("Ability1"));
            Assert.True(twin.Conductor.Animator.GetBool("Ability1"));
            Assert.False(summon.hasIndex);
            // Each boss is cleaned up on its own, the twin first.
            CleanUp(twin);
            CleanUp(boss);
            Object.Destroy(point.gameObject);
        }
    }
}
