using System.Collections.Generic;
using System.Reflection;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Logic;
using CodeBase.Gameplay.Common;
using Data.Services;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Conditions;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Gameplay.Combat.Attacks;
using Gameplay.NPC;
using Infrastructure.Identifiers;
using Mechanics;
using UnityEngine;
using View.Controllers;
using Xunit;

namespace Game.Tests
{
    public class EnemiesTests
    {
        private static readonly MethodInfo FillInspectorFields =
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>Components added to an inactive object, their empty inspector fields filled as the start does.</summary>
        private static GameObject Placed(string name, params System.Type[] types)
        {
            _ = Location.Container; // built first, so the object is not placed in a scene the start unloads
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            foreach (System.Type type in types)
                FillInspectorFields.Invoke(null, new object[] { gameObject.GetComponent(type) ?? gameObject.AddComponent(type), 2 });
            return gameObject;
        }

        /// <summary>The hero put back where it stood, the camera with it, so the cursor's world stays the other tests'.</summary>
        private static void HeroBackTo(Vector2 start)
        {
            Location.Hero.WorldPositionXY = start;
            Location.Resolve<CameraController>().WarpToHero();
            Location.RunFrames(1);
        }

        /// <summary>The pack killed and its deaths and battle end played out, so no later test meets them.</summary>
        private static void KillPack(EnemyPackController pack)
        {
            pack.KillActivePack();
            Location.RunFrames(5);
        }

        [Fact]
        public void BossAbilityPickerReadiesTheAbilitiesOfTheGraphInOrder()
        {
            var graph = ScriptableObject.CreateInstance<AbilitySequenceGraph>();
            graph.AddNode<StartCastNode>().GetPort("_nextNode").Connect(graph.AddNode<EndCastNode>().GetPort("_previousNode"));
            var picker = new BossAbilityPicker();
            picker.Initialize(graph, (IAffectable)null);
            BossEntity startCast = CreateBossEntity.AsBossDependant().With(x => x.isAbility = true).With(x => x.isStartCast = true);
            BossEntity endCast = CreateBossEntity.AsBossDependant().With(x => x.isAbility = true).With(x => x.isEndCast = true);
            var abilities = new List<BossEntity> { startCast, endCast };

            picker.ChooseNextAbility(abilities);
            Assert.True(startCast.isReady && startCast.isActiveAbility && startCast.delay.Value == 1f);
            Assert.False(endCast.isReady);

            picker.SetDurationModifier(2);
            picker.ChooseNextAbility(abilities);
            Assert.True(endCast.isReady && endCast.delay.Value == 0.5f);

            startCast.Destroy();
            endCast.Destroy();
        }

        [Fact]
        public void SatisfiedTriggerSequenceComesBeforeTheBaseSequence()
        {
            _ = Location.Container; // its installer hands the container on to the conditions' injection
            var graph = ScriptableObject.CreateInstance<AbilitySequenceGraph>();
            StartCastNode baseEntry = graph.AddNode<StartCastNode>();
            EndCastNode trigger = graph.AddNode<EndCastNode>();
            trigger.Kind = SequenceKind.Trigger;
            trigger.Conditions = new List<NodeCondition> { new AfterAbilityCountInHistory { RequiredAbilities = { BossAbility.StartCast } } };
            var generator = new AbilitySequenceGenerator();
            generator.Initialize(graph, null);

            Assert.Same(baseEntry, generator.Next());
            Assert.Same(trigger, generator.Next());
            Assert.Same(baseEntry, generator.Next());
        }

        [Fact]
        public void ArbiterRunsTheReadyBehaviourOfAMonsterInBattle()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            MinionController monster = pack.SetupRegisteredAndActivate(new Monster("Monster", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            pack.EnterBattle("Pack", null, false);

            Location.RunFramesUntil(() => monster.GetBehaviour<AutoAttack>().IsInActiveAttackSeries, 300);

            Assert.True(monster.GetBehaviour<AutoAttack>().IsInActiveAttackSeries);

            KillPack(pack);
        }

        [Fact]
        public void ArbiterLeavesAttacksOutWhileAPackMemberIsAttacking()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            MinionController attacker = pack.SetupRegisteredAndActivate(new Monster("Attacker", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            MinionController other = pack.SetupRegisteredAndActivate(new Monster("Other", 100f).AddSimpleBehaviour<AutoAttack>(), pack.transform, false, false);
            Assert.Same(other.GetBehaviour<AutoAttack>(), other.Arbiter.Resolve(other.AttachedModules));

            attacker.GetBehaviour<AutoAttack>().Act();
            Location.RunFramesUntil(() => attacker.GetBehaviour<AutoAttack>().IsInActiveAttackSeries, 300);

            Assert.Null(other.Arbiter.Resolve(other.AttachedModules));
            KillPack(pack);
        }

        [Fact]
        public void CombatTutorialMovesFromBlocksToParriesOnTheFourthBlock()
        {
            Location.RunFrames(1);
            TutorialEntity progress = Contexts.sharedInstance.tutorial.CreateEntity().With(x => x.isTutorialProgress = true).AddBlocksMade(3);
            AffectionEntity block = Contexts.sharedInstance.affection.CreateEntity().AddBlocked(1f).AddTarget(Location.Player);

            Location.RunFrames(1);

            Assert.True(progress.hasParriesMade && !progress.hasBlocksMade);
            progress.Destroy();
            if (block.isEnabled)
                block.Destroy();
        }

        [Fact]
        public void NpcReactsToTheHeroApproaching()
        {
            var hero = new GameObject("HeroTrigger") { layer = LayerMask.NameToLayer("PlayerTrigger") }.AddComponent<BoxCollider2D>();
            GameObject npc = Placed("Npc", typeof(HeroApproachTrigger), typeof(HeroApproachAnimation));
            npc.GetComponent<HeroApproachAnimation>().Trigger = npc.GetComponent<HeroApproachTrigger>();
            npc.SetActive(true);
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

        [Fact]
        public void DropletPuzzleIsSolvedByCaughtDropletsAndItsStateSaved()
        {
            IProgressService progress = Location.Resolve<IProgressService>();
            GameObject cube = Placed("Cube", typeof(BoxCollider2D), typeof(DropletPuzzleCubeGrade), typeof(DropletPuzzleCube));
            cube.GetComponent<DropletPuzzleCubeGrade>().GradeCount = 2;
            cube.GetComponent<DropletPuzzleCubeGrade>().BloomRenderer.sharedMaterial = new Material(Shader.Find("Bloom"));
            cube.GetComponent<DropletPuzzleCubeGrade>().RaysRenderer.sharedMaterial = new Material(Shader.Find("Rays"));
            cube.GetComponent<DropletPuzzleCube>().PuzzleColor = PuzzleColor.Blue;
            GameObject puzzle = Placed("DropletPuzzle", typeof(DropletPuzzleController), typeof(DropletPuzzleChecker), typeof(SavePuzzleSolvedState));
            puzzle.GetComponent<DropletPuzzleController>().Cubes = new[] { cube.GetComponent<DropletPuzzleCube>() };
            var droplet = Placed("Droplet", typeof(BoxCollider2D), typeof(DropletPuzzleDroplet)).GetComponent<DropletPuzzleDroplet>();
            puzzle.GetComponent<DropletPuzzleController>().Droplet = droplet;
            puzzle.GetComponent<DropletPuzzleChecker>().Patterns = new[] { "1", "2" };
            puzzle.GetComponent<UniqueId>().GenerateNewId();
            foreach (MonoBehaviour behaviour in puzzle.GetComponents<MonoBehaviour>())
                Location.Container.Inject(behaviour);
            cube.SetActive(true);
            puzzle.SetActive(true);

            for (int drop = 0; drop < 2; drop++)
            {
                Assert.False(puzzle.GetComponent<DropletPuzzleChecker>().Solved);
                droplet.Drop(Vector3.zero);
                droplet.SetPuzzleColor(PuzzleColor.Blue);
                droplet.SendMessage("OnTriggerEnter2D", cube.GetComponent<Collider2D>());
            }
            progress.CollectProgress();

            Assert.True(puzzle.GetComponent<DropletPuzzleChecker>().Solved);
            Assert.True(progress.Progress.DungeonData.GetDungeonState(puzzle.scene.name).SolvedStates[puzzle.GetComponent<UniqueId>().Id]);
            Object.Destroy(puzzle);
            Object.Destroy(cube);
            Object.Destroy(droplet.gameObject);
        }

        [Fact]
        public void CampfireHealsAMonsterNearbyAndHitsFireItUpOrPutItOut()
        {
            MinionController monster = Location.Monster();
            monster.Monster.ModifyCurrentHp(-50);
            GameObject fire = Placed("Campfire", typeof(MinionController), typeof(Campfire));
            fire.transform.position = monster.transform.position;
            Location.Container.Inject(fire.GetComponent<Campfire>());
            fire.SetActive(true);
            Campfire campfire = fire.GetComponent<Campfire>();

            Location.RunFramesUntil(() => monster.Monster.CurrentHp > 50, 200);
            Assert.True(monster.Monster.CurrentHp > 50);

            var states = new List<Campfire.FireState>();
            campfire.StateChanged += () => states.Add(campfire.ActiveState);
            Random.InitState(4); // the first hit fires it up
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
            GameObject door = Placed(name, typeof(UniqueId), typeof(Door));
            door.GetComponent<UniqueId>().GenerateNewId();
            door.GetComponent<Door>().UniqueId = door.GetComponent<UniqueId>();
            foreach (MonoBehaviour behaviour in door.GetComponents<MonoBehaviour>())
                Location.Container.Inject(behaviour);
            door.SetActive(true);
            return door.GetComponent<Door>();
        }

        [Fact]
        public void DestroyedObjectRevealsItsHiddenDoor()
        {
            Door door = PlacedDoor("HiddenDoor");
            door.SetHidden(true);
            GameObject wall = Placed("Wall", typeof(MinionController), typeof(DestructableObject), typeof(RevealDoorOnDestroy));
            wall.GetComponent<DestructableObject>().Parent = wall.GetComponent<MinionController>();
            wall.GetComponent<RevealDoorOnDestroy>().HiddenDoor = door;
            wall.GetComponent<RevealDoorOnDestroy>().DestructibleObject = wall.GetComponent<DestructableObject>();
            wall.SetActive(true);
            Location.RunFrames(1);

            wall.GetComponent<DestructableObject>().Kill();

            Assert.False(door.Hidden);
            Location.RunFrames(2);
            Object.Destroy(door.gameObject);
        }

        [Fact]
        public void DoorCarriesTheHeroToItsExitFromTheSchema()
        {
            Door door = PlacedDoor("Door");
            Door exit = PlacedDoor("Exit");
            exit.PlayerPivotTransform = exit.transform;
            exit.transform.position = new Vector3(40f, 3f);
            Location.Resolve<LocationContainer>().DoorsSchema.DoorExitByGuid[door.UniqueId.Id] = exit.UniqueId.Id;
            Vector2 start = Location.Hero.WorldPositionXY;
            door.transform.position = start;
            Location.RunFrames(1);

            door.OnPointerClick(null);
            Location.RunFramesUntil(() => Location.Hero.WorldPositionXY == new Vector2(40f, 3f), 300);

            Assert.Equal(new Vector2(40f, 3f), Location.Hero.WorldPositionXY);
            Location.RunFrames(60);
            HeroBackTo(start);
            Object.Destroy(door.gameObject);
            Object.Destroy(exit.gameObject);
        }

        [Fact]
        public void HeroRespawnsAtTheLastSavePointAndACheckpointKeepsItsPackCleared()
        {
            var heroTrigger = new GameObject("HeroTrigger") { layer = LayerMask.NameToLayer("PlayerTrigger") }.AddComponent<BoxCollider2D>();
            GameObject places = Placed("Places", typeof(UniqueId), typeof(SavePoint), typeof(Checkpoint), typeof(PackSpawn));
            places.GetComponent<UniqueId>().GenerateNewId();
            places.GetComponent<Checkpoint>().ClearedOnActivate = new SpawnPoint[] { places.GetComponent<PackSpawn>() };
            places.transform.position = new Vector3(-30f, 2f);
            foreach (MonoBehaviour behaviour in places.GetComponents<MonoBehaviour>())
                Location.Container.Inject(behaviour);
            places.SetActive(true);
            Location.RunFrames(1);
            places.GetComponent<PackSpawn>().TriggerZone.enabled = false;

            places.SendMessage("OnTriggerEnter2D", heroTrigger);
            Vector2 start = Location.Hero.WorldPositionXY;
            Contexts.sharedInstance.game.CreateEntity().isPlayerRespawnRequest = true;
            Location.RunFrames(2);

            Assert.Equal(new Vector2(-30f, 2f), Location.Hero.WorldPositionXY);
            Assert.False(places.GetComponent<PackSpawn>().TriggerZone.enabled);
            Location.RunFrames(90);
            HeroBackTo(start);
            Object.Destroy(places);
            Object.Destroy(heroTrigger.gameObject);
        }

        [Fact]
        public void PackSpawnsWhenTheHeroEntersItsZoneAndIsSavedDefeated()
        {
            var heroTrigger = new GameObject("HeroTrigger") { layer = LayerMask.NameToLayer("PlayerTrigger") }.AddComponent<BoxCollider2D>();
            GameObject spawn = Placed("PackSpawn", typeof(UniqueId), typeof(PackSpawn));
            spawn.GetComponent<UniqueId>().GenerateNewId();
            spawn.GetComponent<PackSpawn>().Monsters = new[] { MonsterTypeId.HairyMidget };
            spawn.GetComponent<PackSpawn>().Unique = true;
            foreach (MonoBehaviour behaviour in spawn.GetComponentsInChildren<MonoBehaviour>(true))
                Location.Container.Inject(behaviour);
            spawn.SetActive(true);
            Location.RunFrames(1);
            EnemyPackController pack = Location.PackWithSpot();
            Vector2 start = Location.Hero.WorldPositionXY;

            spawn.SendMessage("OnTriggerEnter2D", heroTrigger);
            Location.RunFramesUntil(() => Location.Resolve<Battle>().HasBegan, 300);
            Monster midget = Assert.Single(pack.ActivePack).Monster;
            Assert.Equal(MonsterTypeId.HairyMidget, midget.TypeId);
            midget.GoldReward = 0; // the location's loot containers are placeholders
            midget.LootData = null;
            KillPack(pack);
            IProgressService progress = Location.Resolve<IProgressService>();
            progress.CollectProgress();

            Assert.True(progress.Progress.DungeonData.GetDungeonState(spawn.scene.name).IsCleared(spawn.GetComponent<UniqueId>().Id));
            HeroBackTo(start);
            Object.Destroy(spawn);
            Object.Destroy(heroTrigger.gameObject);
        }
    }
}
