using System.Collections.Generic;
using System.Reflection;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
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
using Gameplay.NPC;
using Infrastructure.Identifiers;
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
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            foreach (System.Type type in types)
                FillInspectorFields.Invoke(null, new object[] { gameObject.GetComponent(type) ?? gameObject.AddComponent(type), 2 });
            return gameObject;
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
    }
}
