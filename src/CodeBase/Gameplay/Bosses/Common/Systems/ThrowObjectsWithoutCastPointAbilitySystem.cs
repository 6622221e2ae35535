/*
 * Each frame, every active, ready throw ability marked WithoutCastPoint makes the boss's
 * ThrowMultipleObjectsBehaviour throw the ability's prefab at spawn points, at the ability's
 * Speed. The targets are the ability's SelectedSpawnPoints or, when RandomSpawnSettings is
 * present, a random number of picks from them. Each id is resolved to a SpawnPoint, and every
 * thrown object gets a BossDependantGameObject whose Parent is the boss.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.View.Controllers.Enemies;
using Common.Extensions;
using Common.Random;
using Entitas;
using UnityEngine;
using CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Common;
using CodeBase.Gameplay.Projectiles.Views;
using CodeBase.View.Components.BossStuff;
using Gameplay.Components;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
    /// <summary>
    /// Same throw as the cast point variant, but fires as soon as the ability is active and ready,
    /// without waiting on an animation cast point.
    /// </summary>
    public class ThrowObjectsWithoutCastPointAbilitySystem : BufferedExecuteSystem<BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;
        private readonly IGroup<BossEntity> _abilities;
        private readonly List<GameEntity> _bossBuffer;

        public ThrowObjectsWithoutCastPointAbilitySystem(GameContext game, BossContext boss) : base(2)
        {
            _bosses = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Boss, GameMatcher.GameMonster));

            _abilities = boss.GetGroup(BossMatcher
                .AllOf(BossMatcher.ThrowObjectsAbility, BossMatcher.WithoutCastPoint, BossMatcher.ActiveAbility,
                    BossMatcher.SpawnPoints, BossMatcher.SelectedSpawnPoints, BossMatcher.Ready,
                    BossMatcher.ThrowableObjectPrefab));

            _bossBuffer = new List<GameEntity>(2);
        }

        public override void Execute()
        {
            // Abilities are reread into Buffer for each boss, and clearing Ready drops an ability
            // from the group, so each ability is thrown by the first boss in the group only.
            foreach (var boss in _bosses.GetEntities(_bossBuffer))
            foreach (var ability in _abilities.GetEntities(Buffer))
            {
                ability.isReady = false;

                IEnumerable<SpawnPointId> selectedSpawnPoints = ability.SelectedSpawnPoints;
                if (ability.hasRandomSpawnSettings && ability.RandomSpawnSettings != null)
                {
                    RandomPicker<SpawnPointId> randomPicker =
                        new RandomPicker<SpawnPointId>(ability.SelectedSpawnPoints);

                    // Random.Range on ints excludes its upper bound, hence Max + 1. For example,
                    // Min 2 and Max 4 gives 2, 3 or 4 throws.
                    int count = Random.Range(ability.RandomSpawnSettings.Min,
                        ability.RandomSpawnSettings.Max + 1);

                    // This sequence is lazy, so the picks are drawn from randomPicker only when
                    // the targets are enumerated.
                    selectedSpawnPoints = Enumerable.Range(0, count).Select(_ => randomPicker.Next());
                }

                // The GameMonster is cast to MinionController so it can be stored as the Parent on
                // each thrown object.
                MarkAsBossDependant(boss.GameMonster.GetBehaviour<ThrowMultipleObjectsBehaviour>()
                    .Throw(ability.ThrowableObjectPrefab,
                        SelectedTargets(selectedSpawnPoints, ability),
                        ability.Speed), (MinionController)boss.GameMonster);
            }
        }

        /// <summary>
        /// Adds a BossDependantGameObject to every thrown object and sets its Parent, which ties
        /// that object to this boss.
        /// </summary>
        private static void MarkAsBossDependant(IEnumerable<ThrowableObject> objectsThrown, MinionController parent)
        {
            foreach (ThrowableObject objectThrown in objectsThrown)
                objectThrown.AddComponent<BossDependantGameObject>()
                    .With(x => x.Parent = parent);
        }

        /// <summary>
        /// Maps each id lazily to the ability's SpawnPoint with that Id; an id with no matching
        /// point yields null, as List.Find returns the default.
        /// </summary>
        private static IEnumerable<SpawnPoint> SelectedTargets(IEnumerable<SpawnPointId> selectedPoints,
            BossEntity ability) =>
            selectedPoints.Select(pointId => ability.SpawnPoints.Find(x => x.Id == pointId));
    }
}
