/*
 * Static helpers that the spawn ability systems call on each object they create from a prefab.
 * They place the object at a spawn point and can mirror it, tie it to the boss, pass it the
 * ability's custom node data, set its lifetime, and make the boss its effect producer.
 * SelectPoints chooses the spawn points: either the ability's selected list as it is, or a random
 * pick from that list.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Components;
using CodeBase.View.Components.BossStuff;
using Assets.CodeBase.View.Controllers.Enemies;
using Common.Random;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Common.Behaviours;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public static class BossSpawnTools
  {
    public static void MarkAsBossDependant(GameObject spawned, GameEntity boss) =>
      spawned.AddComponent<BossDependantGameObject>().With(x => x.Parent = boss.GameMonster as MinionController);

    public static void PassCustomNodeData(GameObject spawned, BossEntity ability)
    {
      // Receivers are left untouched when the ability has no custom data or the data is empty.
      if (ability.hasAbilityCustomData == false || ability.AbilityCustomData.IsNullOrEmpty()) return;

      foreach (INodeCustomDataReceiver receiver in spawned.GetComponentsInChildren<INodeCustomDataReceiver>())
        receiver.SetNodeCustomData(ability.AbilityCustomData);
    }

    public static void SetBossAsEffectProducer(GameObject spawned, GameEntity boss)
    {
      foreach (ISetProducer producer in spawned.GetComponentsInChildren<ISetProducer>())
        producer.SetProducer(boss.Affectable);
    }

    public static GameObject SpawnPrefab(SpawnPoint at, GameObject spawnPrefab, bool turned)
    {
      return Injected.Instantiate(spawnPrefab, at.transform.position, Quaternion.identity)
        .With(Flip, turned);
        
      Vector3 FlippedScale() => spawnPrefab.transform.localScale.X(-spawnPrefab.transform.localScale.x);
      void Flip(GameObject x) => x.transform.localScale = FlippedScale();
    }

    public static void CustomizeLifeTime(GameObject spawned, BossEntity ability, bool when)
    {
      if (when == false) return;

      // An existing self-destruct component is reused: it gets the ability's lifetime and is
      // enabled. If there is none, a new SelfDestruct is added with that lifetime.
      if (spawned.TryGetComponent(out ISelfDestruct existing))
      {
        existing.SetFuseTime(ability.LifeTime);
        (existing as MonoBehaviour).enabled = true;
      }
      else
      {
        spawned.AddComponent<SelfDestruct>().With(x => x.SetFuseTime(ability.LifeTime));
      }
    }

    public static IEnumerable<SpawnPointId> SelectPoints(BossEntity ability)
    {
      IEnumerable<SpawnPointId> result = ability.SelectedSpawnPoints;
      if (ability.hasRandomSpawnSettings && ability.RandomSpawnSettings != null)
      {
        RandomPicker<SpawnPointId> picker = new RandomPicker<SpawnPointId>(ability.SelectedSpawnPoints);

        // Integer Random.Range excludes its upper bound, hence Max + 1. For example, Min 1 and Max
        // 3 give a count of 1, 2 or 3.
        int count = Random.Range(ability.RandomSpawnSettings.Min, ability.RandomSpawnSettings.Max + 1);
        // The count is fixed here, but the sequence is lazy, so the picks happen each time the
        // result is enumerated.
        result = Enumerable.Range(0, count).Select(_ => picker.Next());
      }

      return result;
    }
  }
}
