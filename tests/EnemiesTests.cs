/*
 * xUnit tests that check enemies, bosses, tutorial stages, puzzles, doors, rooms and traps by
 * running them inside a live location reached through the Location and Booted helpers. Most tests
 * build their objects with Placed, which creates an inactive GameObject and fills the empty
 * inspector fields of its components through the same private routine the start uses. They then
 * set the fields the test needs, inject the components from Location.Container, activate the
 * object, and drive the game with RunFrames or RunFramesUntil before asserting. The location, the
 * hero and the Entitas contexts are shared by every test, so each test ends by destroying its
 * objects and entities, killing any pack it fought, and putting the hero back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Core.Parallax;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Gameplay.BehaviourModules.CastSpells;
using CodeBase.Gameplay.BehaviourModules.CastSpells.Conditions;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Logic;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using CodeBase.Gameplay.Common;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Hero.Death;
using Data.Services;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Conditions;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.BehaviourModules.Objects;
using Gameplay.BehaviourModules.Objects.Switches;
using Gameplay.BehaviourModules.Objects.Traps;
using Gameplay.BehaviourModules.PerilousAttacks;
using Gameplay.BehaviourModules.Tutorial.Behaviours;
using Gameplay.Bosses.Midgets;
using Gameplay.Bosses.PlaceOfOrigin;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.Mechanics.Skills;
using Gameplay.NPC;
using Infrastructure.Identifiers;
using Infrastructure.States.GameplayStates;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using View.Controllers;
using View.Components.WayPoints;
using View.Controllers.Locations;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in this class use one shared location, so each test must leave it as it found it:
    /// objects destroyed, packs killed, the hero back at its start. Otherwise a later test can meet
    /// a leftover monster, entity or camera offset.
    /// </summary>
    public class EnemiesTests
    {
        /// <summary>
        /// Fetched once by name through reflection, because the start's inspector-filling routine
        /// is non-public. If the name stops matching, GetMethod returns null and every Placed call
        /// fails with a NullReferenceException on Invoke.
        /// </summary>
        private static readonly MethodInfo FillInspectorFields =
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>Components added to an inactive object, their empty inspector fields filled as the start does.</summary>
        private static GameObject Placed(string name, params System.Type[] types)
        {
            _ = Location.Container; // built first, so the object is not placed in a scene the start unloads
            // The object is made inactive before any component is added, so Unity runs no Awake or
            // OnEnable until the test calls SetActive(true). This gives the caller room to set
            // fields and inject dependencies first.
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            // For each listed type, the loop reuses a component of that type already on the
            // object, or adds one if there is none. A type that is already present is therefore
            // not added twice. Its empty inspector fields are then filled by the start's routine.
            foreach (System.Type type in types)
                FillInspectorFields.Invoke(null, new object[] { gameObject.GetComponent(type) ?? gameObject.AddComponent(type), 2 });
            return gameObject;
        }

        /// <summary>The hero put back where it stood, the camera with it, so the cursor's world stays the other tests'.</summary>
        private static void HeroBackTo(Vector2 start)
        {
            // The hero is moved first and the camera warped to it afterwards. The camera follows
            // the hero's new position instead of gliding there over later frames. The one frame
            // lets the move settle before the next test reads positions.
            Location.Hero.WorldPositionXY = start;
            Location.Resolve<CameraController>().WarpToHero();
            Location.RunFrames(1);
        }

        /// <summary>The pack killed and its deaths and battle end played out, so no later test meets them.</summary>
        private static void KillPack(EnemyPackController pack)
        {
            // The five frames give the deaths and the end of the battle time to run. Without them,
            // a following test could enter a battle that is still ending.
            pack.KillActivePack();
            Location.RunFrames(5);
        }

        /// <summary>
        /// A two-node graph in which the start-cast node's "_nextNode" port is wired to the
        /// end-cast node's "_previousNode" port. The picker is expected to ready the matching boss
        /// entity for each node in that order. The picker gets no affectable, so only the graph
        /// drives it.
        /// </summary>
        [Fact]
        public void BossAbilityPickerReadiesTheAbilitiesOfTheGraphInOrder()
        {
            var graph = ScriptableObject.CreateInstance<AbilitySequenceGraph>();
            graph.AddNode<StartCastNode>().GetPort("_nextNode").Connect(graph.AddNode<EndCastNode>().GetPort("_previousNode"));
            var picker = new BossAbilityPicker();
            picker.Initialize(graph, (IAffectable)null);
            // Each entity is flagged as an ability, plus start-cast or end-cast. This is how the
            // picker is expected to match it to the node of the same kind.
            BossEntity startCast = CreateBossEntity.AsBossDependant().With(x => x.isAbility = true).With(x => x.isStartCast = true);
            BossEntity endCast = CreateBossEntity.AsBossDependant().With(x => x.isAbility = true).With(x => x.isEndCast = true);
            var abilities = new List<BossEntity> { startCast, endCast };

            // On the first pick only the start-cast entity is expected to be readied and active,
            // with a delay of 1. The end-cast entity stays unready.
            picker.ChooseNextAbility(abilities);
            Assert.True(startCast.isReady && startCast.isActiveAbility && startCast.delay.Value == 1f);
            Assert.False(endCast.isReady);

            // With a duration modifier of 2, the next pick is expected to ready the end-cast
            // entity with its delay halved, from 1 to 0.5.
            picker.SetDurationModifier(2);
            picker.ChooseNextAbility(abilities);
            Assert.True(endCast.isReady && endCast.delay.Value == 0.5f);

            // The entities are destroyed so they do not outlive the test.
            startCast.Destroy();
            endCast.Destroy();
        }

        /// <summary>
        /// A base entry and a trigger entry sit in one graph. The trigger's condition names
        /// StartCast, the ability of the base entry, so the trigger is expected only after the base
        /// entry has been returned once. It should come before the base entry is returned again.
        /// </summary>
        [Fact]
        public void SatisfiedTriggerSequenceComesBeforeTheBaseSequence()
        {
            _ = Location.Container; // its installer hands the container on to the conditions' injection
            var graph = ScriptableObject.CreateInstance<AbilitySequenceGraph>();
            StartCastNode baseEntry = graph.AddNode<StartCastNode>();
            EndCastNode trigger = graph.AddNode<EndCastNode>();
            trigger.Kind = SequenceKind.Trigger;
            // The condition's RequiredAbilities list is filled through a collection initializer,
            // which adds StartCast to the list the condition already holds.
            trigger.Conditions = new List<NodeCondition> { new AfterAbilityCountInHistory { RequiredAbilities = { BossAbility.StartCast } } };
            var generator = new AbilitySequenceGenerator();
            generator.Initialize(graph, null);

            // Expected order of the three calls: the base entry, then the trigger once its
            // condition is met, then the base entry again.
            Assert.Same(baseEntry, generator.Next());
            Assert.Same(trigger, generator.Next());
            Assert.Same(baseEntry, generator.Next());
        }

        /// <summary>
        /// The generator only offers an entry whose custom data names the element the dice shows.
        /// Here the one entry is marked Fire.
        /// </summary>
        [Fact]
        public void FirstHeroPicksNoEntryUntilTheDiceRollsTheElementOfOne()
        {
            var graph = ScriptableObject.CreateInstance<AbilitySequenceGraph>();
            StartCastNode fireEntry = graph.AddNode<StartCastNode>();
            fireEntry.CustomData = new List<NodeCustomData> { new FirstHeroSpellCustomData { Element = Element.Fire } };
            // The dice object is left inactive. The test only writes its ActiveDiceElement, so
            // none of its start-up code needs to run.
            DiceProvider dice = Placed("Dice", typeof(DiceProvider)).GetComponent<DiceProvider>();
            var hints = ScriptableObject.CreateInstance<ParryHintsConfig>();
            // An empty map is given to StartTimingByEntryId, so the hints config holds no timings
            // for any entry.
            hints.StartTimingByEntryId = new Dictionary<string, List<ParryHintData>>();
            var generator = new FirstHeroAbilitySequenceGenerator(dice, hints);
            generator.Initialize(graph, null);

            // With the dice on Ice, no entry matches, and Next is expected to return null instead
            // of some other entry.
            dice.ActiveDiceElement = Element.Ice;
            Assert.Null(generator.Next());
            dice.ActiveDiceElement = Element.Fire;
            Assert.Same(fireEntry, generator.Next());
            Object.Destroy(dice.gameObject);
        }

        /// <summary>
        /// Registers one auto-attacking monster in the location's pack and puts the pack into
        /// battle. The arbiter is expected to start its attack series within 300 frames.
        /// </summary>
        [Fact]
        public void ArbiterRunsTheReadyBehaviourOfAMonsterInBattle()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            MinionController monster = pack.SetupRegisteredAndActivate(new Monster("Monster", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            pack.EnterBattle("Pack", null, false);

            Location.RunFramesUntil(() => monster.GetBehaviour<AutoAttack>().IsInActiveAttackSeries, 300);

            // Repeats the waited condition, so the test fails here if the wait ends at its frame
            // limit without the series having started.
            Assert.True(monster.GetBehaviour<AutoAttack>().IsInActiveAttackSeries);

            KillPack(pack);
        }

        /// <summary>
        /// Two auto-attackers share one pack. Before anyone attacks, the other monster's arbiter
        /// picks its AutoAttack. Once the attacker's series is running, the same arbiter is
        /// expected to pick nothing.
        /// </summary>
        [Fact]
        public void ArbiterLeavesAttacksOutWhileAPackMemberIsAttacking()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            MinionController attacker = pack.SetupRegisteredAndActivate(new Monster("Attacker", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            MinionController other = pack.SetupRegisteredAndActivate(new Monster("Other", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            Assert.Same(other.GetBehaviour<AutoAttack>(), other.Arbiter.Resolve(other.AttachedModules));

            // Act is called directly, without entering battle, so the attack series begins from
            // this call alone.
            attacker.GetBehaviour<AutoAttack>().Act();
            Location.RunFramesUntil(() => attacker.GetBehaviour<AutoAttack>().IsInActiveAttackSeries, 300);

            Assert.Null(other.Arbiter.Resolve(other.AttachedModules));
            KillPack(pack);
        }

        /// <summary>
        /// Two monsters in one pack. Once the battle starts, exactly one of them is expected to
        /// hold the turn. That same one should still hold it five frames later, not the other.
        /// </summary>
        [Fact]
        public void APacksFirstTurnLastsItsInterval()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            MinionController first = pack.SetupRegisteredAndActivate(new Monster("First", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            MinionController second = pack.SetupRegisteredAndActivate(new Monster("Second", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            // Takes a snapshot of each monster's ActionsAllowed flag, first then second, so two
            // moments can be compared element by element.
            bool[] Turns() => new[] { first.Arbiter.ActionsAllowed, second.Arbiter.ActionsAllowed };
            Location.RunFramesUntil(() => Assets.CodeBase.Common.Game.Time.Current > 6f, 600); // the battle starts past the turn interval

            pack.EnterBattle("Pack", null, false);
            Location.RunFrames(1); // the first turn is handed out a frame later
            bool[] given = Turns();
            Location.RunFrames(5);
            bool[] later = Turns();
            // The pack is killed before the assertions, so a failing assertion still leaves no
            // live pack for later tests.
            KillPack(pack);

            // Assert.Single with the value true demands that exactly one of the two flags is true.
            Assert.Single(given, true);
            Assert.Equal(given, later);
        }

        /// <summary>
        /// The caster's only spell needs a living ally. Its one ally is destroyed, so Act is
        /// expected not to start a cast.
        /// </summary>
        [Fact]
        public void CasterCastsNoSpellNeedingAlliesWhenItsOnlyAllyIsDestroyed()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            MinionController caster = pack.SetupRegisteredAndActivate(new Monster("Caster", 100f).AddSimpleBehaviour<AutoCastSpellsBehaviour>(), pack.transform, false, false);
            MinionController ally = pack.SetupRegisteredAndActivate(new Monster("Ally", 100f), pack.transform, false, false);
            // The caster gets a single spell setup whose only condition is
            // HasAliveAlliesCondition. Any cast would therefore show that the condition passed.
            caster.GetBehaviour<AutoCastSpellsBehaviour>().SpellSetups = new List<SpellSetup> { new SpellSetup { Conditions = new List<SpellCondition> { new HasAliveAlliesCondition() } } };
            Object.Destroy(ally.gameObject); // gone, still listed in the pack
            // Unity carries out Object.Destroy at the end of the frame, so one frame has to run
            // before the ally is really gone.
            Location.RunFrames(1);
            caster.Conductor.SetState(Animator.StringToHash("Base Layer.Idle")); // as its animator enters the state

            caster.GetBehaviour<AutoCastSpellsBehaviour>().Act();

            // The animator's "IsCasting" bool is what the test reads as the sign that a cast
            // began.
            Assert.False(caster.Conductor.Animator.GetBool("IsCasting"));
            KillPack(pack);
        }

        /// <summary>
        /// A monster with a perilous stun imprint is expected to make its next blow a perilous
        /// attack entity. That entity should carry the imprint's parry check of 0.3 and one stun
        /// effect lasting 2.
        /// </summary>
        [Fact]
        public void PerilousStunAttackMakesTheNextBlowPerilousWithItsParryCheckAndStun()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            // The imprint's values are the ones the assertions look for: a parry check of 0.3, a
            // stun of 2, and animation index 1.
            Monster stunner = new Monster("Stunner", 100f).AddSimpleBehaviour<AutoAttack>()
                .AddBehaviour(new PerilousStunAttackImprint { ParryCheckDuration = 0.3f, StunDuration = 2f, AnimationIndex = 1 });
            MinionController monster = pack.SetupRegisteredAndActivate(stunner, pack.transform, false, false);
            // Its prefab's hit impact, which the attack's active frame turns on.
            var impact = new GameObject("HitImpact");
            impact.transform.SetParent(monster.transform, false);
            HitImpact hitImpact = Location.Container.InstantiateComponent<HitImpact>(impact);
            hitImpact.Collider = impact.AddComponent<CircleCollider2D>();
            hitImpact.FxPref = new GameObject("HitFx");
            hitImpact.FxPref.transform.SetParent(impact.transform);
            // The group of perilous attack entities is taken before the blow, so it already tracks
            // the entity the blow creates.
            Entitas.IGroup<AttackEntity> perilous = Contexts.sharedInstance.attack.GetGroup(AttackMatcher.Perilous);
            // Waits up to 60 frames for the monster to raise its "Ability1" animator bool, which
            // the test takes as the ability being chosen.
            Location.RunFramesUntil(() => monster.Conductor.Animator.GetBool("Ability1"), 60);

            monster.Conductor.SetState(Animator.StringToHash("Base Layer.Ability1")); // as its animator enters the ability
            monster.Conductor.OnAttackActiveFrameStartCallback(); // the blow's active frame

            // Exactly one perilous attack is expected from this single blow.
            AttackEntity blow = Assert.Single(perilous.GetEntities());
            Assert.Equal(0.3f, blow.ParryCheckDuration);
            // The blow is expected to carry one effect, a stun status whose value equals the
            // imprint's stun duration of 2.
            EffectDescription stun = Assert.Single(blow.Effects);
            Assert.True(stun.Effect.EffectTypeId == EffectTypeId.StunStatus && stun.Effect.Value == 2f);
            KillPack(pack);
            // Unity names an instantiated copy after its source with "(Clone)" appended. This
            // finds the spawned hit effect so it can be removed.
            Object.Destroy(GameObject.Find("HitFx(Clone)"));
        }

        /// <summary>
        /// A progress entity already counting three blocks gets a fourth block aimed at the player.
        /// The tutorial is expected to swap the block counter for a parry counter and to request a
        /// scenario, which the dialog then plays out.
        /// </summary>
        [Fact]
        public void CombatTutorialMovesFromBlocksToParriesOnTheFourthBlock()
        {
            Location.RunFrames(1);
            var dialog = TradeAndDialogsTests.Dialog<View.Controllers.StageDialogs.Tutorial.TutorialDialogController>(DialogScenarioId.None);
            Entitas.IGroup<TutorialEntity> requests = Contexts.sharedInstance.tutorial.GetGroup(TutorialMatcher.ScenarioId);
            // Starts at three blocks made, so the block entity below is the fourth.
            TutorialEntity progress = Contexts.sharedInstance.tutorial.CreateEntity().With(x => x.isTutorialProgress = true).AddBlocksMade(3);
            AffectionEntity block = Contexts.sharedInstance.affection.CreateEntity().AddBlocked(1f).AddTarget(Location.Player);

            // One frame lets the tutorial systems see the block and update the progress entity.
            Location.RunFrames(1);
            Assert.True(progress.hasParriesMade && !progress.hasBlocksMade);
            // Waits until the scenario request has been consumed and the dialog has finished
            // playing, so no request or dialog leaks into later tests.
            Location.RunFramesUntil(() => requests.count == 0 && !dialog.IsPlaying(), 100); // the tutorial dialog plays the parry scenario
            Object.Destroy(dialog.gameObject);

            Assert.Equal(0, requests.count);
            progress.Destroy();
            // The block entity may already have been destroyed by the systems that handled it. A
            // destroyed Entitas entity is no longer enabled, so the check keeps it from being
            // destroyed twice.
            if (block.isEnabled)
                block.Destroy();
        }

        /// <summary>
        /// The system is built by hand and executed once. Two applied bleeds on two different
        /// monsters are expected to end the stacking-bleed stage exactly once, with a single
        /// request for the block tutorial.
        /// </summary>
        [Fact]
        public void BleedStageEndsOnceWhenTwoBleedsReachTheStackLimit()
        {
            var watch = new Gameplay.BehaviourModules.Tutorial.Systems.WatchBleedStacksSystem(Contexts.sharedInstance.effect, Contexts.sharedInstance.tutorial, Location.Hero);
            Entitas.IGroup<TutorialEntity> requests = Contexts.sharedInstance.tutorial.GetGroup(TutorialMatcher.ScenarioId);
            // The progress entity starts in the stacking-bleed stage, which the system is expected
            // to leave.
            TutorialEntity progress = Contexts.sharedInstance.tutorial.CreateEntity().With(x => x.isTutorialProgress = true).With(x => x.isStackingBleed = true);
            // Each bleed is a new applied effect of kind BloodDot, value 7, aimed at a fresh
            // monster with the given name.
            EffectEntity Bleed(string target) => Contexts.sharedInstance.effect.CreateEntity().WithNewEffectId().AddEffectValue(7)
                .AddKind(EffectKind.BloodDot).AddTarget(new Monster(target, 100f)).With(x => x.isAppliedEffect = true);
            EffectEntity[] bleeds = { Bleed("First"), Bleed("Second") };

            watch.Execute();

            // After the single Execute, the stage flag is expected to be cleared and a block
            // counter to be present.
            Assert.True(progress.hasBlocksMade && !progress.isStackingBleed);
            // Exactly one scenario request is expected, for the combat block tutorial, and not one
            // per bleed.
            Assert.Equal(new[] { DialogScenarioId.CombatBlockTutorial }, requests.GetEntities().Select(x => x.ScenarioId));
            // Requests, bleeds and progress live in the shared Entitas contexts, so each is
            // destroyed here.
            foreach (TutorialEntity request in requests.GetEntities())
                request.Destroy();
            foreach (EffectEntity bleed in bleeds)
                bleed.Destroy();
            progress.Destroy();
        }

        /// <summary>
        /// Calls the trigger callbacks directly with SendMessage instead of waiting on physics. The
        /// NPC's "Approached" animator bool is expected to follow the hero coming in and going out.
        /// </summary>
        [Fact]
        public void NpcReactsToTheHeroApproaching()
        {
            // A collider on the PlayerTrigger layer stands in for the hero's trigger.
            var hero = new GameObject("HeroTrigger") { layer = LayerMask.NameToLayer("PlayerTrigger") }.AddComponent<BoxCollider2D>();
            GameObject npc = Placed("Npc", typeof(HeroApproachTrigger), typeof(HeroApproachAnimation));
            // The animation component is given the trigger it listens to before activation.
            npc.GetComponent<HeroApproachAnimation>().Trigger = npc.GetComponent<HeroApproachTrigger>();
            npc.SetActive(true);
            // The NPC is moved out of the scene, so a scene load during the test does not take it
            // away.
            Object.DontDestroyOnLoad(npc);

            npc.SendMessage("OnTriggerEnter2D", hero);
            Booted.RunFrames(1);
            Assert.True(npc.GetComponent<Animator>().GetBool("Approached"));

            npc.SendMessage("OnTriggerExit2D", hero);
            Booted.RunFrames(1);
            Assert.False(npc.GetComponent<Animator>().GetBool("Approached"));
            Object.Destroy(npc);
            Object.Destroy(hero.gameObject);
        }

        /// <summary>
        /// One blue cube of two grades and a droplet make up the puzzle. The droplet is dropped and
        /// caught by the cube twice. The checker is expected to report solved only after the second
        /// catch, and the progress service to save the solved state under the puzzle's id.
        /// </summary>
        [Fact]
        public void DropletPuzzleIsSolvedByCaughtDropletsAndItsStateSaved()
        {
            IProgressService progress = Location.Resolve<IProgressService>();
            GameObject cube = Placed("Cube", typeof(BoxCollider2D), typeof(DropletPuzzleCubeGrade), typeof(DropletPuzzleCube));
            // Two grades on the cube, matching the two drops of the loop below.
            cube.GetComponent<DropletPuzzleCubeGrade>().GradeCount = 2;
            // The renderers' materials are created from the named shaders, so the grade component
            // has materials to write to.
            cube.GetComponent<DropletPuzzleCubeGrade>().BloomRenderer.sharedMaterial = new Material(Shader.Find("Bloom"));
            cube.GetComponent<DropletPuzzleCubeGrade>().RaysRenderer.sharedMaterial = new Material(Shader.Find("Rays"));
            cube.GetComponent<DropletPuzzleCube>().PuzzleColor = PuzzleColor.Blue;
            GameObject puzzle = Placed("DropletPuzzle", typeof(DropletPuzzleController), typeof(DropletPuzzleChecker), typeof(SavePuzzleSolvedState));
            puzzle.GetComponent<DropletPuzzleController>().Cubes = new[] { cube.GetComponent<DropletPuzzleCube>() };
            var droplet = Placed("Droplet", typeof(BoxCollider2D), typeof(DropletPuzzleDroplet)).GetComponent<DropletPuzzleDroplet>();
            puzzle.GetComponent<DropletPuzzleController>().Droplet = droplet;
            // Two patterns are given to the checker; their strings are used exactly as written.
            puzzle.GetComponent<DropletPuzzleChecker>().Patterns = new[] { "1", "2" };
            // A fresh id, so the saved solved state is keyed to this puzzle alone.
            puzzle.GetComponent<UniqueId>().GenerateNewId();
            // Every MonoBehaviour on the puzzle is injected before activation, as the scene's
            // objects are.
            foreach (MonoBehaviour behaviour in puzzle.GetComponents<MonoBehaviour>())
                Location.Container.Inject(behaviour);
            cube.SetActive(true);
            puzzle.SetActive(true);

            for (int drop = 0; drop < 2; drop++)
            {
                // Checked before each drop, so the puzzle must stay unsolved after the first
                // catch.
                Assert.False(puzzle.GetComponent<DropletPuzzleChecker>().Solved);
                droplet.Drop(Vector3.zero);
                droplet.SetPuzzleColor(PuzzleColor.Blue);
                // Sends the trigger message to the droplet with the cube's collider, which stands
                // for the cube catching it.
                droplet.SendMessage("OnTriggerEnter2D", cube.GetComponent<Collider2D>());
            }
            // Collects progress so the solved state is written into the dungeon data read below.
            progress.CollectProgress();

            Assert.True(puzzle.GetComponent<DropletPuzzleChecker>().Solved);
            // The saved state is looked up under the puzzle's scene name and then its unique id.
            Assert.True(progress.Progress.DungeonData.GetDungeonState(puzzle.scene.name).SolvedStates[puzzle.GetComponent<UniqueId>().Id]);
            Object.Destroy(puzzle);
            Object.Destroy(cube);
            Object.Destroy(droplet.gameObject);
        }

        /// <summary>
        /// A wounded monster next to a campfire is expected to be healed by it. Hits on the
        /// campfire are then expected to pass it through the Enkindled state and finally put it
        /// out.
        /// </summary>
        [Fact]
        public void CampfireHealsAMonsterNearbyAndHitsFireItUpOrPutItOut()
        {
            MinionController monster = Location.Monster();
            // Lowers the monster's current hp by 50, leaving room for the campfire to heal it.
            monster.Monster.ModifyCurrentHp(-50);
            // The campfire is placed on the monster's own position, so the monster is close enough
            // to be healed.
            GameObject fire = Placed("Campfire", typeof(MinionController), typeof(Campfire));
            fire.transform.position = monster.transform.position;
            Location.Container.Inject(fire.GetComponent<Campfire>());
            fire.SetActive(true);
            Campfire campfire = fire.GetComponent<Campfire>();

            Location.RunFramesUntil(() => monster.Monster.CurrentHp > 50, 200);
            Assert.True(monster.Monster.CurrentHp > 50);

            // Every state the campfire enters is recorded, so a passing Enkindled state is seen
            // even though it does not last.
            var states = new List<Campfire.FireState>();
            campfire.StateChanged += () => states.Add(campfire.ActiveState);
            // Seeds Unity's random generator, so the sequence of outcomes from the hits is the
            // same on every run.
            Random.InitState(4); // the first hit fires it up
            // Keeps hitting for 1 physical damage until the fire is out, with a cap of 200 hits so
            // the loop always ends.
            for (int hit = 0; hit < 200 && campfire.ActiveState != Campfire.FireState.Extinguished; hit++)
                campfire.Monster.ApplyDamage(new PerformedDamage(1f, Vector2.zero, false, Element.Physical, DamageOrigin.FastStrike, Location.Player, 0f, false));
            Assert.Contains(Campfire.FireState.Enkindled, states);
            Assert.Equal(Campfire.FireState.Extinguished, campfire.ActiveState);
            Object.Destroy(fire);
            KillPack(Location.Resolve<EnemyPackController>());
        }

        /// <summary>A door of the location, its id new, injected as the scene's objects are.</summary>
        private static Door PlacedDoor(string name)
        {
            // The id is generated first and then handed to the door, so the door's id field and
            // its UniqueId component agree.
            GameObject door = Placed(name, typeof(UniqueId), typeof(Door));
            door.GetComponent<UniqueId>().GenerateNewId();
            door.GetComponent<Door>().UniqueId = door.GetComponent<UniqueId>();
            // Injection runs before SetActive(true), so the door's dependencies are present when
            // its start-up code runs.
            foreach (MonoBehaviour behaviour in door.GetComponents<MonoBehaviour>())
                Location.Container.Inject(behaviour);
            door.SetActive(true);
            return door.GetComponent<Door>();
        }

        /// <summary>
        /// A wall that is destroyed is expected to reveal the hidden door it points to, as soon as
        /// Kill is called.
        /// </summary>
        [Fact]
        public void DestroyedObjectRevealsItsHiddenDoor()
        {
            Door door = PlacedDoor("HiddenDoor");
            door.SetHidden(true);
            GameObject wall = Placed("Wall", typeof(MinionController), typeof(DestructableObject), typeof(RevealDoorOnDestroy));
            // The destructible reports to the minion controller on the same object as its parent.
            wall.GetComponent<DestructableObject>().Parent = wall.GetComponent<MinionController>();
            wall.GetComponent<RevealDoorOnDestroy>().HiddenDoor = door;
            wall.GetComponent<RevealDoorOnDestroy>().DestructibleObject = wall.GetComponent<DestructableObject>();
            wall.SetActive(true);
            // One frame lets the wall's start-up code run before it is killed.
            Location.RunFrames(1);

            wall.GetComponent<DestructableObject>().Kill();

            // Checked right after Kill, with no frame in between, so the reveal is expected to
            // happen during the kill itself.
            Assert.False(door.Hidden);
            // The two frames let the wall's death finish before the door is removed.
            Location.RunFrames(2);
            Object.Destroy(door.gameObject);
        }

        /// <summary>
        /// The location's door schema maps this door's id to an exit's id. Clicking the door is
        /// expected to move the hero to the exit's pivot at (40, 3).
        /// </summary>
        [Fact]
        public void DoorCarriesTheHeroToItsExitFromTheSchema()
        {
            Door door = PlacedDoor("Door");
            Door exit = PlacedDoor("Exit");
            // The exit's own transform serves as its player pivot, so the hero is expected to land
            // exactly at the exit's position.
            exit.PlayerPivotTransform = exit.transform;
            exit.transform.position = new Vector3(40f, 3f);
            // The schema is keyed by the door's unique id and holds the exit's unique id.
            Location.Resolve<LocationContainer>().DoorsSchema.DoorExitByGuid[door.UniqueId.Id] = exit.UniqueId.Id;
            Vector2 start = Location.Hero.WorldPositionXY;
            // The door sits where the hero stands, so the click needs no walk to the door first.
            door.transform.position = start;
            Location.RunFrames(1);

            door.OnPointerClick(null);
            Location.RunFramesUntil(() => Location.Hero.WorldPositionXY == new Vector2(40f, 3f), 300);

            Assert.Equal(new Vector2(40f, 3f), Location.Hero.WorldPositionXY);
            // Sixty frames let the door transition finish before the hero is moved back.
            Location.RunFrames(60);
            HeroBackTo(start);
            Object.Destroy(door.gameObject);
            Object.Destroy(exit.gameObject);
        }

        /// <summary>
        /// The hero touches a save point that is also a checkpoint and dies. The revive button is
        /// pressed. The hero is expected to come back alive at the save point, and the pack spawn
        /// the checkpoint clears is expected to stay off.
        /// </summary>
        [Fact]
        public void TheHeroDiesSeesTheDeathScreenAndRespawnsAtTheLastSavePointAndACheckpointKeepsItsPackCleared()
        {
            var heroTrigger = new GameObject("HeroTrigger") { layer = LayerMask.NameToLayer("PlayerTrigger") }.AddComponent<BoxCollider2D>();
            // One object carries the save point, the checkpoint and the pack spawn together. This
            // puts the respawn position and the cleared spawn in one place.
            GameObject places = Placed("Places", typeof(UniqueId), typeof(SavePoint), typeof(Checkpoint), typeof(PackSpawn));
            places.GetComponent<UniqueId>().GenerateNewId();
            // The checkpoint lists this object's own pack spawn as the one it clears when
            // activated.
            places.GetComponent<Checkpoint>().ClearedOnActivate = new SpawnPoint[] { places.GetComponent<PackSpawn>() };
            places.transform.position = new Vector3(-30f, 2f);
            foreach (MonoBehaviour behaviour in places.GetComponents<MonoBehaviour>())
                Location.Container.Inject(behaviour);
            places.SetActive(true);
            Location.RunFrames(1);
            // The spawn's trigger zone is switched off here. The check after revival expects it to
            // still be off.
            places.GetComponent<PackSpawn>().TriggerZone.enabled = false;

            // The hero trigger entering the object activates the save point and the checkpoint.
            places.SendMessage("OnTriggerEnter2D", heroTrigger);
            Vector2 start = Location.Hero.WorldPositionXY;
            // Subtracting the current hp sets it to zero, which kills the player.
            Location.Player.ModifyCurrentHp(-Location.Player.CurrentHp);
            Location.RunFrames(1);
            // The death animation's last event and the revive button are called by hand, as the
            // death screen's flow would reach them.
            Object.FindObjectOfType<DeathAnimator>().Finished(); // the death animation's last event
            Object.FindObjectOfType<DeathScreenController>().BtnRevive.onClick.Invoke();
            // The save before the revival is written in real time.
            Location.RunFramesUntil(() => { System.Threading.Thread.Sleep(1); return Location.Resolve<GameplayStateMachine>().ActiveStateType == typeof(PlayingState); }, 2000);

            // After revival the hero is expected to be alive and standing on the save point at
            // (-30, 2).
            Assert.False(Location.Player.IsDead);
            Assert.Equal(new Vector2(-30f, 2f), Location.Hero.WorldPositionXY);
            Assert.False(places.GetComponent<PackSpawn>().TriggerZone.enabled);
            // Ninety frames let the respawn settle before the hero is moved back.
            Location.RunFrames(90);
            HeroBackTo(start);
            Object.Destroy(places);
            Object.Destroy(heroTrigger.gameObject);
        }

        /// <summary>A unique pack spawn of one hairy midget, injected and started as the scene's are.</summary>
        private static GameObject PlacedPackSpawn()
        {
            // The spawn gets a fresh id and is marked unique, so its cleared state can be saved
            // under that id.
            GameObject spawn = Placed("PackSpawn", typeof(UniqueId), typeof(PackSpawn));
            spawn.GetComponent<UniqueId>().GenerateNewId();
            spawn.GetComponent<PackSpawn>().Monsters = new[] { MonsterTypeId.HairyMidget };
            spawn.GetComponent<PackSpawn>().Unique = true;
            // Injection covers the children as well, including inactive ones, because the pack
            // spawn's parts may sit on child objects.
            foreach (MonoBehaviour behaviour in spawn.GetComponentsInChildren<MonoBehaviour>(true))
                Location.Container.Inject(behaviour);
            spawn.SetActive(true);
            // One frame lets the spawn's start-up code run before it is returned.
            Location.RunFrames(1);
            return spawn;
        }

        /// <summary>
        /// The hero entering the spawn's zone is expected to start a battle with one hairy midget.
        /// Killing it is expected to save the spawn as cleared.
        /// </summary>
        [Fact]
        public void PackSpawnsWhenTheHeroEntersItsZoneAndIsSavedDefeated()
        {
            var heroTrigger = new GameObject("HeroTrigger") { layer = LayerMask.NameToLayer("PlayerTrigger") }.AddComponent<BoxCollider2D>();
            GameObject spawn = PlacedPackSpawn();
            // The pack is taken through PackWithSpot. The test expects the spawned midget to show
            // up in this pack's ActivePack.
            EnemyPackController pack = Location.PackWithSpot();
            Vector2 start = Location.Hero.WorldPositionXY;

            spawn.SendMessage("OnTriggerEnter2D", heroTrigger);
            // Waits up to 300 frames for the battle to begin.
            Location.RunFramesUntil(() => Location.Resolve<Battle>().HasBegan, 300);
            Monster midget = Assert.Single(pack.ActivePack).Monster;
            Assert.Equal(MonsterTypeId.HairyMidget, midget.TypeId);
            midget.GoldReward = 0; // the location's loot containers are placeholders
            midget.LootData = null;
            KillPack(pack);
            IProgressService progress = Location.Resolve<IProgressService>();
            // Collects progress after the kill, so the cleared flag is in the saved dungeon state.
            progress.CollectProgress();

            Assert.True(progress.Progress.DungeonData.GetDungeonState(spawn.scene.name).IsCleared(spawn.GetComponent<UniqueId>().Id));
            HeroBackTo(start);
            Object.Destroy(spawn);
            Object.Destroy(heroTrigger.gameObject);
        }

        /// <summary>
        /// The spawn's monster list is replaced after it has started. The pack it makes on entry is
        /// expected to be built from the new type's data, named "Berserk Big".
        /// </summary>
        [Fact]
        public void PackOfAnotherMonsterTypeSpawnsFromItsData()
        {
            var heroTrigger = new GameObject("HeroTrigger") { layer = LayerMask.NameToLayer("PlayerTrigger") }.AddComponent<BoxCollider2D>();
            GameObject spawn = PlacedPackSpawn();
            spawn.GetComponent<PackSpawn>().Monsters = new[] { MonsterTypeId.BerserkBig };
            EnemyPackController pack = Location.PackWithSpot();
            Vector2 start = Location.Hero.WorldPositionXY;

            spawn.SendMessage("OnTriggerEnter2D", heroTrigger);
            Location.RunFramesUntil(() => Location.Resolve<Battle>().HasBegan, 300);

            Assert.Equal("Berserk Big", Assert.Single(pack.ActivePack).Monster.Name);
            KillPack(pack);
            HeroBackTo(start);
            Object.Destroy(spawn);
            Object.Destroy(heroTrigger.gameObject);
        }

        /// <summary>A room of the location whose background's bounds stand at the given point, injected and initialized as the scene's rooms are.</summary>
        private static Room PlacedRoom(string name, Vector3 at)
        {
            // The room's background bounds are placed at the given point, which decides whether
            // the room is in view.
            GameObject gameObject = Placed(name, typeof(UniqueId), typeof(Room));
            gameObject.GetComponent<UniqueId>().GenerateNewId();
            Room room = gameObject.GetComponent<Room>();
            room.Background.BoundsDummy.transform.position = at;
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
                Location.Container.Inject(behaviour);
            gameObject.SetActive(true);
            // Initialize is called after activation, as the scene's rooms are initialized.
            room.Initialize();
            return room;
        }

        /// <summary>
        /// One room is placed at the camera and another far away. After the grip reads the rooms
        /// and the camera moves, only the room in view is expected to become active and seen, and
        /// its seen state to be saved.
        /// </summary>
        [Fact]
        public void RoomInViewBecomesActiveAndSeenHidesTheOthersAndIsSavedSeen()
        {
            LocationContainer location = Location.Resolve<LocationContainer>();
            ParallaxGrip grip = Location.Resolve<ParallaxGrip>();
            // The seen room's bounds are placed at the camera's position pushed 10 units forward.
            Room seen = PlacedRoom("Room", Camera.main.transform.position + Vector3.forward * 10f);
            // The other room is 1000 units to the right, far from the view.
            Room other = PlacedRoom("OtherRoom", new Vector3(1000f, 0f));
            location.Rooms = new[] { seen, other };
            grip.Initialize(); // the grip reads the scene's rooms as it does on install

            // The grip is nudged one unit right, so a camera move is seen and the rooms are
            // checked again.
            grip.transform.position += Vector3.right; // the camera moves
            Location.RunFrames(2);

            Assert.True(seen.Active && seen.Seen && seen.Background.gameObject.activeSelf);
            Assert.False(other.Active || other.Seen || other.Background.gameObject.activeSelf);
            IProgressService progress = Location.Resolve<IProgressService>();
            progress.CollectProgress();
            Assert.True(progress.Progress.DungeonData.GetDungeonState(seen.gameObject.scene.name).RoomSeen[seen.GetComponent<UniqueId>().Id]);
            // The location is given no rooms and the grip reads them again, so it holds no
            // reference to the test's rooms.
            location.Rooms = new Room[0];
            grip.Initialize();
            foreach (Room room in new[] { seen, other })
            {
                // Each room is unregistered from progress, so later CollectProgress calls skip it.
                // It is only deactivated, not destroyed.
                progress.Unregister(room);
                room.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A switch wired to a locked door through UnlockBySwitch, set to open in the Down state. A
        /// click followed by the animator entering the down state is expected to unlock the door.
        /// </summary>
        [Fact]
        public void SwitchClickedAndSwitchedDownUnlocksTheDoorItIsWiredTo()
        {
            Door door = PlacedDoor("LockedDoor");
            door.Locked = true;
            GameObject lever = Placed("Switch", typeof(UniqueId), typeof(Switch), typeof(UnlockBySwitch));
            lever.GetComponent<UniqueId>().GenerateNewId();
            // The switch is put where the hero stands.
            lever.transform.position = Location.Hero.WorldPosition;
            Switch @switch = lever.GetComponent<Switch>();
            lever.GetComponent<UnlockBySwitch>().Lock = door;
            lever.GetComponent<UnlockBySwitch>().OpenedWhen = SwitchState.Down;
            // The event is created and the unlock listener added by hand, as the inspector would
            // wire them.
            @switch.Switched = new SwitchedEvent(); // the serializer's, wired in the inspector
            @switch.Switched.AddListener(lever.GetComponent<UnlockBySwitch>().Unlock);
            foreach (MonoBehaviour behaviour in lever.GetComponentsInChildren<MonoBehaviour>(true))
                Location.Container.Inject(behaviour);
            lever.SetActive(true);
            Location.RunFrames(1);

            // The click is expected only to raise the "switchedDown" animator bool. The state
            // itself changes in the SetState call below.
            @switch.Interactor.OnPointerClick(null);
            Assert.True(@switch.Animator.GetBool("switchedDown"));
            // The switch reaches Down only when it is told the animator entered "Base
            // Layer.switchDown". The door is then unlocked through the Switched event.
            @switch.SetState(Animator.StringToHash("Base Layer.switchDown")); // the animator enters the state

            Assert.Equal(SwitchState.Down, @switch.State);
            Assert.False(door.Locked);
            Location.RunFrames(2);
            Object.Destroy(lever);
            Object.Destroy(door.gameObject);
        }

        /// <summary>
        /// A blue beam is placed 5 units to the left of a blue beam consumer on the Objects layer.
        /// One frame of the beam is expected to solve the consumer and the puzzle group around it,
        /// and to save the group's solved state.
        /// </summary>
        [Fact]
        public void BeamReachingItsConsumerSolvesTheGroupAndTheSolvedStateIsSaved()
        {
            GameObject puzzle = Placed("BeamPuzzle", typeof(UniqueId), typeof(PuzzleGroupBeamSolveChecker), typeof(SavePuzzleSolvedState));
            puzzle.GetComponent<UniqueId>().GenerateNewId();
            // The consumer sits on the Objects layer and has a collider, which the beam's mask
            // below can hit.
            var consumer = new GameObject("Consumer") { layer = LayerMask.NameToLayer("Objects") }.AddComponent<DropletPuzzlePuzzleBeamConsumer>();
            consumer.gameObject.AddComponent<BoxCollider2D>();
            // The consumer is a child of the puzzle object, which makes it part of the group the
            // solve checker watches.
            consumer.transform.SetParent(puzzle.transform);
            consumer.transform.position = new Vector3(205f, 50f);
            consumer.Color = PuzzleColor.Blue;
            // Both UnityEvents are created by hand because no serializer fills them here.
            consumer.OnBeamActivated = new UnityEngine.Events.UnityEvent(); // the serializer's
            puzzle.GetComponent<PuzzleGroupBeamSolveChecker>().OnBeamActivated = new UnityEngine.Events.UnityEvent();
            GameObject beam = Placed("Beam", typeof(RefractionBeam), typeof(DropletPuzzleBeamController));
            beam.transform.position = new Vector3(200f, 50f);
            // Shifting 1 by the layer's index builds a mask holding only the Objects layer, so the
            // beam reacts to nothing else.
            beam.GetComponent<RefractionBeam>().LayerMask = 1 << LayerMask.NameToLayer("Objects");
            beam.GetComponent<RefractionBeam>().PuzzleColor = PuzzleColor.Blue;
            beam.GetComponent<DropletPuzzleBeamController>().RefractionBeam = beam.GetComponent<RefractionBeam>();
            // Only the save component needs injection, because it reaches the progress service.
            Location.Container.Inject(puzzle.GetComponent<SavePuzzleSolvedState>());
            puzzle.SetActive(true);
            beam.SetActive(true);

            Location.RunFrames(1);

            // Both the consumer and the group are expected to be solved after the single frame.
            Assert.True(consumer.Solved && puzzle.GetComponent<PuzzleGroupBeamSolveChecker>().Solved);
            IProgressService progress = Location.Resolve<IProgressService>();
            progress.CollectProgress();
            Assert.True(progress.Progress.DungeonData.GetDungeonState(puzzle.scene.name).SolvedStates[puzzle.GetComponent<UniqueId>().Id]);
            Object.Destroy(beam);
            Object.Destroy(puzzle);
        }

        /// <summary>
        /// Once the darkness puzzle is active, its shapes are expected to stay hidden until the
        /// torch has faded in. On Deactivate, the shapes and the puzzle object are expected to go
        /// away.
        /// </summary>
        [Fact]
        public void DarknessShapesAppearAfterTheTorchFadesInAndGoWithIt()
        {
            GameObject darkness = Placed("DarknessShapes", typeof(DarknessShapesPuzzle));
            DarknessShapesPuzzle puzzle = darkness.GetComponent<DarknessShapesPuzzle>();
            // The torch render feature is given a material made from the "Hidden/Blit" shader, so
            // it has one to use.
            puzzle.TorchCursorToggle.TorchRenderFeature.Material = new Material(Shader.Find("Hidden/Blit"));
            darkness.SetActive(true);
            Location.RunFrames(1);
            // One frame after activation the puzzle reports activated, but its shapes are still
            // hidden.
            Assert.True(puzzle.IsActivated() && !puzzle.Shapes.activeSelf);

            Location.RunFramesUntil(() => puzzle.Shapes.activeSelf, 300);
            Assert.True(puzzle.Shapes.activeSelf);

            puzzle.Deactivate();
            // The puzzle object is expected to switch itself off, within 300 frames.
            Location.RunFramesUntil(() => !darkness.activeSelf, 300);
            Assert.False(puzzle.IsActivated() || puzzle.Shapes.activeSelf || darkness.activeSelf);
            Object.Destroy(darkness);
        }

        /// <summary>
        /// Rolling the room dice on Ice is expected to show the ice scene, not the fire one, and to
        /// lower the player's effective ice resistance by 1. ResetAll is expected to restore it.
        /// </summary>
        [Fact]
        public void RoomDiceRollShowsTheRolledElementsSceneAndLowersTheHerosResistance()
        {
            GameObject room = Placed("RoomDice", typeof(DiceProvider));
            DiceProvider dice = room.GetComponent<DiceProvider>();
            room.SetActive(true);
            Location.RunFrames(1); // the location's systems run before the roll
            // The effective ice resistance is read before the roll, as the baseline for both
            // checks below.
            float resist = Location.Player.Stats.Main[StatsMain.ResistIce].Effective;
            dice.ActiveDiceElement = Element.Ice;

            dice.RollRoomDice();
            Assert.True(dice.RoomDiceAnimator.GetBool("Start"));
            // RollFinished is called by hand, as the roll animation's event would call it.
            dice.RoomDiceEvents.RollFinished(); // the animation's event
            Location.RunFrames(2);

            Assert.True(dice.IceScene.activeSelf && !dice.FireScene.activeSelf);
            // For example, a resistance of 5 before the roll is expected to read 4 after it.
            Assert.Equal(resist - 1f, Location.Player.Stats.Main[StatsMain.ResistIce].Effective);
            dice.ResetAll();
            Location.RunFrames(2);
            Assert.Equal(resist, Location.Player.Stats.Main[StatsMain.ResistIce].Effective);
            Object.Destroy(room);
        }

        /// <summary>A tutorial tip of the scene, its text a text of the scene.</summary>
        private static TutorialTip Tip(TutorialTip tip)
        {
            // A TextMeshPro is added to the tip's own object and used as its text.
            tip.Text = tip.gameObject.AddComponent<TMPro.TextMeshPro>();
            return tip;
        }

        /// <summary>A breakable object of the scene: a destructable under its own minion controller.</summary>
        private static DestructableObject Breakable(string name)
        {
            GameObject gameObject = Placed(name, typeof(MinionController), typeof(DestructableObject));
            // The destructible's parent is the minion controller on the same object.
            gameObject.GetComponent<DestructableObject>().Parent = gameObject.GetComponent<MinionController>();
            gameObject.SetActive(true);
            return gameObject.GetComponent<DestructableObject>();
        }

        /// <summary>
        /// Two tutorial parts, one for a pot and one for a gate. Entering them is expected to make
        /// both objects breakable and show their tips. Breaking both is expected to finish the
        /// parts in the order pot then gate, and to hide the tips and movement blocks.
        /// </summary>
        [Fact]
        public void TutorialPotAndGateTipsShowAndEndWhenTheirObjectsBreak()
        {
            DestructableObject pot = Breakable("Pot"), gate = Breakable("Gate");
            GameObject tips = Placed("Tips", typeof(TutorialDestroyObjectPart), typeof(TutorialDestroyGatePart));
            TutorialDestroyObjectPart potPart = tips.GetComponent<TutorialDestroyObjectPart>();
            TutorialDestroyGatePart gatePart = tips.GetComponent<TutorialDestroyGatePart>();
            potPart.ObjectToCrash.Add(pot);
            gatePart.ObjectToCrash = gate;
            // Both tips start hidden, so showing them can only come from Enter.
            Tip(potPart.TutorialTip).gameObject.SetActive(false);
            Tip(gatePart.TutorialTip).gameObject.SetActive(false);
            var finished = new List<string>();
            // Each part's finish callback records its name, so the order of finishing can be
            // checked.
            potPart.PartFinished = () => finished.Add("pot");
            gatePart.PartFinished = () => finished.Add("gate");
            tips.SetActive(true);
            Location.RunFrames(1);
            // Before their stage, the tutorial parts are expected to have disabled the objects'
            // minion controllers.
            Assert.False(pot.Parent.enabled || gate.Parent.enabled); // not to be broken before their stage

            potPart.Enter();
            gatePart.Enter();
            Assert.True(pot.Parent.enabled && gate.Parent.enabled && potPart.TutorialTip.gameObject.activeSelf && gatePart.TutorialTip.gameObject.activeSelf);
            pot.Kill();
            gate.Kill();
            // Waits up to 120 frames for both parts to report finished.
            Location.RunFramesUntil(() => finished.Count == 2, 120);

            Assert.Equal(new[] { "pot", "gate" }, finished);
            Assert.False(potPart.TutorialTip.gameObject.activeSelf || gatePart.TutorialTip.gameObject.activeSelf);
            Assert.False(potPart.MovementBlock.gameObject.activeSelf || gatePart.MovementBlock.gameObject.activeSelf);
            Object.Destroy(tips);
        }

        /// <summary>
        /// The dodge tip is expected to stay open after one use of the dodge spell and to close
        /// after the second.
        /// </summary>
        [Fact]
        public void DodgeTipClosesAfterTheSecondDodgeSpell()
        {
            GameObject tip = Placed("DodgeTip", typeof(DodgeTutorialTip));
            Tip(tip.GetComponent<DodgeTutorialTip>().Tip);
            Location.Container.Inject(tip.GetComponent<DodgeTutorialTip>());
            tip.SetActive(true);
            Location.RunFrames(1);

            // Each new entity flagged as a used dodge spell counts as one dodge.
            Contexts.sharedInstance.game.CreateEntity().isDodgeSpellUsed = true;
            // Thirty frames after the first dodge, the tip must still be showing.
            Location.RunFrames(30);
            Assert.True(tip.activeSelf);
            Contexts.sharedInstance.game.CreateEntity().isDodgeSpellUsed = true;
            Location.RunFramesUntil(() => !tip.activeSelf, 120);

            Assert.False(tip.activeSelf);
            Object.Destroy(tip);
        }

        /// <summary>
        /// A simple monster dummy with one parry check of 0.2 is expected to enter battle on its
        /// own, start attacking, and pass its parry durations to the AutoAttack it gets.
        /// </summary>
        [Fact]
        public void MonsterBuilderDummyEntersBattleAndAttacksWithItsParryChecks()
        {
            GameObject dummy = Placed("Dummy", typeof(MinionController), typeof(MonsterBuilder.SimpleMonsterDummy));
            dummy.GetComponent<MonsterBuilder.SimpleMonsterDummy>().ParryCheckDurations = new List<float> { 0.2f };
            // Both components are injected before activation, as the scene's objects are.
            Location.Container.Inject(dummy.GetComponent<MinionController>());
            Location.Container.Inject(dummy.GetComponent<MonsterBuilder.SimpleMonsterDummy>());
            dummy.SetActive(true);

            // The AutoAttack may not exist yet, hence the null-conditional read. The wait allows
            // up to 600 frames.
            Location.RunFramesUntil(() => dummy.GetComponent<AutoAttack>()?.IsInActiveAttackSeries == true, 600);

            Assert.True(dummy.GetComponent<AutoAttack>().IsInActiveAttackSeries);
            Assert.Equal(new List<float> { 0.2f }, dummy.GetComponent<AutoAttack>().ParryCheckDurations);
            // The hero's stop-zone movement lock is cleared before cleanup, so it does not carry
            // into later tests.
            Location.Hero.MovementLockedByStopZone = false;
            KillPack(Location.Resolve<EnemyPackController>());
            Object.Destroy(dummy);
        }
    
        /// <summary>
        /// An object on the Objects layer lying on the floor button is expected to press it, switch
        /// it to its pressed sprite and save it as pressed. The object leaving is expected to
        /// release it.
        /// </summary>
        [Fact]
        public void FloorButtonIsPressedWhileAnObjectLiesOnItAndItsStateIsSaved()
        {
            GameObject button = Placed("FloorButton", typeof(UniqueId), typeof(BoxCollider2D), typeof(FloorButton));
            button.GetComponent<UniqueId>().GenerateNewId();
            FloorButton floor = button.GetComponent<FloorButton>();
            var events = new List<bool>();
            // Presses are recorded as true and releases as false, so the expected order reads as
            // true then false.
            floor.EventPressed.AddListener(() => events.Add(true));
            floor.EventReleased.AddListener(() => events.Add(false));
            foreach (MonoBehaviour behaviour in button.GetComponents<MonoBehaviour>())
                Location.Container.Inject(behaviour);
            button.SetActive(true);
            Location.RunFrames(1);
            var box = new GameObject("Box") { layer = LayerMask.NameToLayer("Objects") }.AddComponent<BoxCollider2D>();

            // The trigger messages are sent directly, with the box's collider standing in for an
            // object dropping onto the button.
            button.SendMessage("OnTriggerEnter2D", box);
            IProgressService progress = Location.Resolve<IProgressService>();
            progress.CollectProgress();
            Assert.True(floor.Pressed && floor.SpriteRenderer.sprite == floor.PressedSprite);
            // The pressed state is saved under the button's unique id in its scene's dungeon
            // state.
            Assert.True(progress.Progress.DungeonData.GetDungeonState(button.scene.name).PressedButtonsStates[button.GetComponent<UniqueId>().Id]);
            // The box is moved away before the exit message, so it no longer lies on the button.
            box.transform.position = new Vector3(50f, 0f);
            button.SendMessage("OnTriggerExit2D", box);

            Assert.Equal(new[] { true, false }, events);
            Assert.Equal(floor.NormalSprite, floor.SpriteRenderer.sprite);
            Object.Destroy(button);
            Object.Destroy(box.gameObject);
        }

        /// <summary>
        /// A saw runs along three waypoints across a monster. Passing the middle point, where it
        /// does damage, is expected to hit the monster once for 10 and to turn on the saw's
        /// movement block.
        /// </summary>
        [Fact]
        public void SawPassingItsDamagePointHitsTheMonsterThereAndBlocksTheWay()
        {
            MinionController monster = Location.Monster();
            var hits = new List<TakenDamage>();
            // Every damage the monster takes is recorded, so the test can see both whether a hit
            // came and how large it was.
            monster.Monster.DamageTaken += hits.Add;
            GameObject gameObject = Placed("Saw", typeof(SawTrapController));
            SawTrapController saw = gameObject.GetComponent<SawTrapController>();
            TransformsArray points = saw.wayPointsAnimator.Transforms;
            // The waypoints are made children of the saw's object, so they are removed with it.
            points.transform.SetParent(gameObject.transform); // the points stay where the saw runs
            // Three points are placed along the monster's x, at offsets (point - 1) * 10: -10, 0
            // and +10. Only the middle one is on the monster.
            for (int point = 0; point < 3; point++)
            {
                points.Add(Vector3.zero);
                points[point].position = monster.Monster.Appearance.transform.position + Vector3.right * (point - 1) * 10f;
            }
            // The middle point both triggers the damage and starts the block.
            saw.PointDamageStrait = saw.PointBlockStart = points[1];
            saw.DamageTrap.EffectTypeId = EffectTypeId.Damage;
            saw.DamageTrap.EffectValue = 10f;
            saw.DamageTrap.EffectRange = 1.5f;
            // The damage trap is parented to the moving transform, so it travels with the blade.
            saw.DamageTrap.transform.SetParent(saw.wayPointsAnimator.transform, false); // the saw's blade
            // The block's collider starts off, so its later state shows the block was turned on.
            saw.MovementBlock._collider.enabled = false;
            gameObject.SetActive(true);

            saw.StartMoving();
            Location.RunFramesUntil(() => hits.Count > 0, 120);

            // Exactly one hit is expected, of 10, matching the trap's EffectValue.
            Assert.Equal(10f, Assert.Single(hits).ActualDamage);
            Assert.True(saw.MovementBlock._collider.enabled);
            Object.Destroy(gameObject);
            KillPack(Location.Resolve<EnemyPackController>());
        }

        /// <summary>
        /// An emitter that is not endless, with a spawn count of 2, is expected to throw exactly
        /// two objects and then stop.
        /// </summary>
        [Fact]
        public void EmitterThrowsItsSpawnCountAndStops()
        {
            GameObject gameObject = Placed("Emitter", typeof(Gameplay.Projectiles.PeriodicEmitterToLine));
            var emitter = gameObject.GetComponent<Gameplay.Projectiles.PeriodicEmitterToLine>();
            var droplet = new GameObject("Droplet");
            droplet.SetActive(false);
            // The prefab is inactive, so its own code does not run on the source object. The
            // settings are a delay of 0, a period of 0.1, endless spawning off and a count of 2.
            emitter.Prefab = droplet.AddComponent<Gameplay.Projectiles.CubicBezierThrowableObject>();
            (emitter.SpawnDelay, emitter.SpawnPeriod, emitter.EndlessSpawn, emitter.SpawnCount) = (new(0f), new(0.1f), false, 2);
            emitter.TargetStart = emitter.TargetEnd = new Vector2(100f, 0f); // a flight of 100 s: no throw lands in the test
            gameObject.SetActive(true);

            // Sixty frames give the emitter time to throw.
            Location.RunFrames(60);

            // Exactly two throwables are expected under the emitter, the spawn count, and not one
            // per period.
            Assert.Equal(2, gameObject.GetComponentsInChildren<Gameplay.Projectiles.CubicBezierThrowableObject>().Length);
            Object.Destroy(gameObject);
            Object.Destroy(droplet);
        }
    }
}
