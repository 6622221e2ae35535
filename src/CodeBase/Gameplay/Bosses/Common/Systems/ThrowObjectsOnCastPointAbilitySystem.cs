/*
 * Throws objects from a boss at spawn points once its monster reaches a cast point. Each frame,
 * every boss flagged PerformedCastPoint is paired with every ready throw-objects ability that uses
 * a cast point. Both flags are cleared, target points are chosen, the prefab is thrown at them,
 * and each thrown object is tagged with the boss as its parent.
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
    public class ThrowObjectsOnCastPointAbilitySystem : BufferedExecuteSystem<BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;
        private readonly IGroup<BossEntity> _abilities;
        private readonly List<GameEntity> _bossBuffer;

        public ThrowObjectsOnCastPointAbilitySystem(GameContext game, BossContext boss) : base(2)
        {
            _bosses = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Boss, GameMatcher.PerformedCastPoint, GameMatcher.WorldPosition));

            _abilities = boss.GetGroup(BossMatcher
                .AllOf(BossMatcher.ThrowObjectsAbility, BossMatcher.ActiveAbility, BossMatcher.SpawnPoints,
                    BossMatcher.SelectedSpawnPoints, BossMatcher.Ready, BossMatcher.ThrowableObjectPrefab)
                .NoneOf(BossMatcher.WithoutCastPoint));
            
            _bossBuffer = new List<GameEntity>(2);
        }

        public override void Execute()
        {
            // Both groups are read into buffers because clearing isReady and isPerformedCastPoint
            // removes entities from them during the loop. Abilities are read again for each boss,
            // so an ability used by one boss is not seen by a later boss in the same frame.
            foreach (var boss in _bosses.GetEntities(_bossBuffer))
            foreach (var ability in _abilities.GetEntities(Buffer))
            {
                ability.isReady = false;
                boss.isPerformedCastPoint = false;

                IEnumerable<SpawnPointId> selectedSpawnPoints = ability.SelectedSpawnPoints;
                if (ability.hasRandomSpawnSettings && ability.RandomSpawnSettings != null)
                {
                    RandomPicker<SpawnPointId> randomPicker =
                        new RandomPicker<SpawnPointId>(ability.SelectedSpawnPoints);

                    // Unity's integer Random.Range leaves out its upper bound, hence the +1: Min 2
                    // and Max 4 give 2, 3 or 4 points.
                    int count = Random.Range(ability.RandomSpawnSettings.Min,
                        ability.RandomSpawnSettings.Max + 1);

                    // The sequence is lazy, so the picker draws its points only when Throw
                    // enumerates the targets.
                    selectedSpawnPoints = Enumerable.Range(0, count).Select(_ => randomPicker.Next());
                }

                // The cast needs the boss's monster to be a MinionController; any other type
                // throws at runtime.
                MarkAsBossDependant(boss.GameMonster.GetBehaviour<ThrowMultipleObjectsBehaviour>()
                    .Throw(ability.ThrowableObjectPrefab,
                        SelectedTargets(selectedSpawnPoints, ability),
                        ability.Speed), (MinionController)boss.GameMonster);
            }
        }

        private static void MarkAsBossDependant(IEnumerable<ThrowableObject> objectsThrown, MinionController parent)
        {
            foreach (ThrowableObject objectThrown in objectsThrown)
                objectThrown.AddComponent<BossDependantGameObject>()
                    .With(x => x.Parent = parent);
        }

        /// <summary>
        /// Maps each id to its spawn point on the ability via Find, keeping the order and any
        /// repeats of the ids.
        /// </summary>
        private static IEnumerable<SpawnPoint> SelectedTargets(IEnumerable<SpawnPointId> selectedPoints,
            BossEntity ability) =>
            selectedPoints.Select(pointId => ability.SpawnPoints.Find(x => x.Id == pointId));
    }
}
