/*
 * Spawns one randomly chosen enemy prefab as a child of this point. In the editor, Update places
 * an unsaved preview copy whenever the point has no children. In play mode the enemy is spawned on
 * progress load unless the point is already cleared, and killing it marks the point cleared and
 * drops the subscription.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;

namespace View.Controllers.Locations.SpawnPoints
{
	[ExecuteInEditMode]
	public class EnemyDependantSpawnPoint : SpawnPoint
	{
		public List<CodeBase.Gameplay.BehaviourModules.EnemyDependant> SpawnItems = 
			new List<CodeBase.Gameplay.BehaviourModules.EnemyDependant>();

		public bool Flip;
		public bool OverrideOrder;
		public int OrderOverride;
		[SortingLayer]
		public int SortingLayerOverride;

		private CodeBase.Gameplay.BehaviourModules.EnemyDependant _spawnedEnemy;

		public override void Respawn()
		{
		}

		protected override void OnStart()
		{
			if (!Application.isPlaying)
				return;
			
			base.OnStart();

			if (SpawnItems.Count == 0)
				Debug.LogError($"no prefabs was specified for {gameObject.name}");
		}

		public override void Update()
		{
			TrySpawnStubInEditMode();
		}

		private void TrySpawnStubInEditMode()
		{
			if (Application.isPlaying)
				return;

			if (SpawnItems.Count == 0)
				return;

			// Any existing child, including the previous preview, stops a new one from being
			// spawned on every Update.
			if (transform.childCount > 0)
				return;

			Spawn();

			// Hide flags keep the preview out of saved scenes and builds.
			_spawnedEnemy.gameObject.hideFlags = HideFlags.DontSaveInEditor | HideFlags.DontSaveInBuild;
			_spawnedEnemy.gameObject.name += " [Doesn't Save]";
		}
		
		private void TrySetupRenderer()
		{
			var spriteRenderer = _spawnedEnemy.GetComponent<SpriteRenderer>();

			if (spriteRenderer == null)
				return;

			spriteRenderer.flipX = Flip;

			// Flip applies whenever a SpriteRenderer exists; sorting layer and order change only
			// with OverrideOrder.
			if (!OverrideOrder)
				return;
			
			spriteRenderer.sortingLayerID = SortingLayerOverride;
			spriteRenderer.sortingOrder = OrderOverride;
		}

		public override void LoadProgress(Assets.CodeBase.Data.ProgressData progress)
		{
			base.LoadProgress(progress);

			if (!Cleared) 
				Spawn();
		}

		public void Spawn()
		{
			var itemToSpawn = SpawnItems.PickRandom();

			// Play mode goes through Injected.Instantiate. Edit mode, used for previews, calls
			// Instantiate directly and subscribes to nothing.
			_spawnedEnemy = Application.isPlaying
				? Injected.Instantiate(itemToSpawn, transform.position, transform.rotation, transform)
				: Instantiate(itemToSpawn, transform.position, transform.rotation, transform);
			
			TrySetupRenderer();

			if (Application.isPlaying)
				_spawnedEnemy.Parent.MonsterKilled += MonsterKilled;
		}

		private void MonsterKilled(MonsterKilledArgs args)
		{
			Cleared = true;
			_spawnedEnemy.Parent.MonsterKilled -= MonsterKilled;
			_spawnedEnemy = null;
		}
	}
}
