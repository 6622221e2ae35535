/*
 * Instantiates prefabs, either a fixed one or a random pick from a list, at a timed interval until
 * a count is reached, then destroys or deactivates itself. Each spawn is placed at a random
 * offset, optionally outside a rectangular dead zone, and can be rescaled and faded in. Each spawn
 * also receives this spawner's effect producer or the environment default, and Spawned reports it
 * to listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using CodeBase.Gameplay.Common.Behaviours;
using Gameplay.EffectProcessing;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.CodeBase.View.Components
{
	public class Spawner : ControllerBase, ISetProducer
	{
		public GameObject Prefab;
		public bool ChooseRandom;

		public List<GameObject> Prefabs;

		/// <summary>
		/// With the default -1, Update never spawns and the end-of-count handling in Spawn is
		/// skipped, so Spawn must then be called directly.
		/// </summary>
		public int MaxCount = -1;
		private float _lastSpawnTime;
		private int _currentCount;
		public float Interval;

		public bool FromFade;
		public float FadeTime = 0.1f;
		[FormerlySerializedAs("RandimizeInterval")] public bool RandomizeInterval;
		public float IntervalRange;
		[FormerlySerializedAs("RandimizeScale")] public bool RandomizeScale;
		public bool DestoyOnMaxCountReached = true;
		public float DestroyDelay = 10f;
		public Vector2 ScaleRange;
		public Vector2 PositionRandomRange;
		public bool ParentUnderSpawner;
		
		public bool UseDeadZone;
		public Vector2 DeadZoneCenter;
		public Vector2 DeadZoneSize;

		[HideInInspector] public Action<GameObject> Spawned;
		private IAffectable _overrideProducer;

		public override void Update()
		{
			// The last spawn time starts at 0, so the first automatic spawn comes once game time
			// reaches Interval.
			if (_currentCount < MaxCount && Game.Time.Current - _lastSpawnTime >= Interval)
				Spawn();
		}

		public void Spawn()
		{
			var go = InstantiatePrefab();
			SetEffectProducerIfNeeded(go);
			
			go.transform.position = GetSpawnedPosition();

			if (RandomizeScale)
			{
				// E.g. a prefab x scale of 1 and a ScaleRange of (-0.2, 0.3) give a uniform x and
				// y scale between 0.8 and 1.3.
				var scaleValue = go.transform.localScale.x + UnityEngine.Random.Range(ScaleRange.x, ScaleRange.y);
				go.transform.localScale = new Vector3(scaleValue, scaleValue, 1f);
			}

			if (FromFade)
			{
				StartCoroutine(ShowFromFade(go.GetComponent<SpriteRenderer>()));
			}

			if (RandomizeInterval)
			{
				// Range(-1, 2) on ints yields -1, 0 or 1, so the next spawn is due Interval −
				// IntervalRange, Interval or Interval + IntervalRange from now.
				_lastSpawnTime = Game.Time.Current
					+ UnityEngine.Random.Range(-1, 2)
					* IntervalRange;
			}
			else
			{
				_lastSpawnTime = Game.Time.Current;
			}
			
			_currentCount++;
			
			Spawned?.Invoke(go);

			if (_currentCount >= MaxCount && MaxCount > 0)
			{
				if (DestoyOnMaxCountReached)
					Destroy(gameObject, DestroyDelay);
				else
					gameObject.SetActive(false);
			}
		}

		private Vector3 GetSpawnedPosition()
		{
			if (!UseDeadZone)
				return OffsetedPositionNoDeadZone();
			
			return RandomPositionOutsideDeadZone();
		}

		private Vector3 OffsetedPositionNoDeadZone() => transform.position
			.AddX(UnityEngine.Random.Range(-PositionRandomRange.x, PositionRandomRange.x))
			.AddY(UnityEngine.Random.Range(-PositionRandomRange.y, PositionRandomRange.y));

		/// <summary>
		/// Rerolls points in the ±PositionRandomRange box until one falls outside the dead zone;
		/// the dead zone must leave part of that box free or the loop never ends. When not
		/// parented, the point is used as a world position around the world origin, not around the
		/// spawner.
		/// </summary>
		private Vector3 RandomPositionOutsideDeadZone()
		{
			var referenceZero = Vector2.zero;
			var zeroRect = new Rect(referenceZero + DeadZoneCenter - DeadZoneSize * 0.5f, DeadZoneSize);
			Vector2 pos;
			bool notInZero;
			do
			{
				var x = UnityEngine.Random.Range(-PositionRandomRange.x, PositionRandomRange.x);
				var y = UnityEngine.Random.Range(-PositionRandomRange.y, PositionRandomRange.y);
				pos = new Vector2(x, y);
				// E.g. a range of (5, 3) and a 2×2 zone at 0 reject (0.5, 0.2) and accept (3, -2).
				notInZero = !zeroRect.Contains(referenceZero + pos);
			} while (!notInZero);

			if (!ParentUnderSpawner)
				return pos;
			else
				return transform.TransformPoint(pos);
		}

		private void SetEffectProducerIfNeeded(GameObject spawned)
		{
			// Children that are spawners themselves pass the producer on to what they spawn.
			var producers = spawned.GetComponentsInChildren<ISetProducer>();

			foreach (var producer in producers)
				producer.SetProducer(_overrideProducer ?? EnvironmentProducer.Instance);
		}

		public void SetProducer(IAffectable producer)
		{
			_overrideProducer = producer;
		}

		private GameObject InstantiatePrefab()
		{
			var prefab = ChooseRandom ? Prefabs.PickRandom() : Prefab;

			if (ParentUnderSpawner)
				return prefab.Instantiate(transform.position, Quaternion.identity, transform);
			else
				return prefab.Instantiate();
		}

		private IEnumerator ShowFromFade(SpriteRenderer renderer)
		{
			// An alpha of 0 on the prefab is treated as a target alpha of 1.
			var endAlpha = renderer.color.a != 0f ? renderer.color.a : 1f;
			renderer.Alpha(0f);
			var fadeStep = 0.03f;

			// E.g. the default 0.1 s gives about 3.33 steps, so the loop adds alpha four times,
			// 0.03 s apart.
			var steps = FadeTime / fadeStep;

			var waitForSeconds = new WaitForSeconds(fadeStep);

			for (var i = 0f; i < steps; i++)
			{
				if (!renderer)
					yield break;

				renderer.Alpha(renderer.color.a + endAlpha / steps);
				yield return waitForSeconds;
			}
		}

		private void OnDrawGizmos()
		{
			Gizmos.DrawCube(transform.position, PositionRandomRange * 2f);
			if (UseDeadZone)
			{
				Gizmos.color = Color.red;
				var deadZoneCenter = ParentUnderSpawner ? transform.TransformPoint(DeadZoneCenter) : (Vector3) DeadZoneCenter;
				var deadZoneSize = new Vector3(DeadZoneSize.x, DeadZoneSize.y, 0);
				Gizmos.DrawWireCube(deadZoneCenter, deadZoneSize);
			}
		}
	}
}
