/*
 * Spawns weighted random prefabs at this position on a randomized timer while enabled. Enabling
 * schedules the first spawn after a random start delay. Each spawn then reschedules after a random
 * period until SpawnCount runs out, unless spawning is endless. Finite runs resolve
 * SpawnedAllPromise, created in Awake, after the last scheduled spawn.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.Common;
using Common;
using Common.Extensions;
using RSG;
using UnityEngine;

namespace View.Controllers.Locations.SpawnPoints
{
	public class PeriodicObjectSpawner : MonoBehaviour
	{
		public List<GameObjectWithWeight> Items = new List<GameObjectWithWeight>();
		
		public float SpawnDelayMin = 1f;
		public float SpawnDelayMax = 1f;
		
		public float SpawnPeriodMin = 10f;
		public float SpawnPeriodMax = 10f;
		public bool EndlessSpawn = true;
		public int SpawnCount;
		
		public bool StopSpawnWhenPlayerIsDead;
		
		private DelayToken _delayed;
		public Promise SpawnedAllPromise;

		private void Awake()
		{
			RefreshPromise();
		}

		private void OnEnable()
		{
			if (EndlessSpawn || SpawnCount > 0)
			{
				Schedule(SpawnDelayMin, SpawnDelayMax);
			}
		}
		
		private void SpawnAndSchedule()
		{
			Spawn();
			// The count drops even when Spawn returns early for no items or a dead player.
			// Example: with a count of 3 and endless spawning off, the promise resolves after the
			// third call.
			SpawnCount--;

			if (EndlessSpawn || SpawnCount > 0)
			{
				Schedule(SpawnPeriodMin, SpawnPeriodMax);
			}
			else
			{
				SpawnedAllPromise?.Resolve();
			}
		}

		private void Schedule(float minTime, float maxTime)
		{
			_delayed = Delay.For(UnityEngine.Random.Range(minTime, maxTime), SpawnAndSchedule);
		}

		private void Spawn()
		{
			if(Items.Count == 0 || (StopSpawnWhenPlayerIsDead && Player.Get.IsDead))
				return;

			var gameObject = Injected.Instantiate(Items.PickRandomWithWeights<GameObject, GameObjectWithWeight>(), transform.position, Quaternion.identity);
			
			Vector3 localScale = gameObject.transform.localScale;
			// Mirrors the spawner's facing: a negative x scale here negates the spawned object's x
			// scale, so 2 becomes -2.
			localScale.x = transform.localScale.x > 0 ? localScale.x : -localScale.x;
			gameObject.transform.localScale = localScale;
		}

		private void RefreshPromise()
		{
			if (!EndlessSpawn && SpawnedAllPromise == null)
				SpawnedAllPromise = new Promise();
		}

		private void OnDisable()
		{
			_delayed.SafeDestroy();
			_delayed = null;
			// Disabling drops the pending delay but keeps the promise, which the spawns after
			// re-enabling resolve.
		}
	}
}
