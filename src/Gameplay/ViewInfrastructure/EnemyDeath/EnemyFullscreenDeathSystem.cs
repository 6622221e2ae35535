/*
 * Plays a fullscreen death effect when a game entity that has a fullscreen death FX and a world
 * position gets Killed. For each such entity it disables hero input, spawns the FX at the entity's
 * position mirrored to its facing, points the FX canvas at the game camera, and in the FX's finish
 * callback re-enables input and spawns the entity's on-death object, if any. Position, facing and
 * the on-death prefab are copied into locals first, so the callback never reads the entity.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Hero.Death;
using Entitas;
using Infrastructure.Injection;
using UnityEngine;

namespace Gameplay.ViewInfrastructure.EnemyDeath
{
	public class EnemyFullscreenDeathSystem : ReactiveSystem<GameEntity>
	{
		private readonly LazyResolve<CameraController> _camera;
		private readonly LazyResolve<HeroController> _hero;

		public EnemyFullscreenDeathSystem(GameContext game, LazyResolve<CameraController> camera, LazyResolve<HeroController> hero) : base(game)
		{
			_hero = hero;
			_camera = camera;
		}

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
			context.CreateCollector(GameMatcher.Killed.Added());

		protected override bool Filter(GameEntity entity) =>
			entity.hasFullscreenDeathFx && entity.hasWorldPosition;

		protected override void Execute(List<GameEntity> entities)
		{
			foreach (GameEntity killed in entities)
			{
				GameObject spawnOnDeath = SpawnOnDeath(killed);

				Vector2 position = killed.WorldPosition;

				_hero.Value.Inputs.Disable();

				// Captured now and passed to OnFinished; a facing of -1 flips the spawned object's
				// X scale, while 1 leaves it as is.
				int turnDirection = killed.Appearance.TurnDirection;

				Injected.Instantiate(killed.FullscreenDeathFx, position, Quaternion.identity)
					.With(animator =>
						animator.transform.ScaleX(animator.transform.localScale.x * killed.Appearance.TurnDirection))
					.With(x => x.CurtainCanvas.worldCamera = _camera.Value.Camera.GameCamera)
					.With(x => x.OnFinished = () => OnFinished(spawnOnDeath, position, turnDirection));
			}
		}

		/// <summary>
		/// Returns null when the entity has no SpawnOnDeathPlayed, which OnFinished treats as
		/// nothing to spawn.
		/// </summary>
		private GameObject SpawnOnDeath(GameEntity killed)
		{
			if (!killed.hasSpawnOnDeathPlayed)
				return null;

			return killed.SpawnOnDeathPlayed;
		}

		private void OnFinished(GameObject spawnOnDeath, Vector2 at, int appearanceTurnDirection)
		{
			_hero.Value.Inputs.Enable();

			if (spawnOnDeath != null)
				Injected.Instantiate(spawnOnDeath, at, Quaternion.identity)
					.With(spawnedDeath =>
						spawnedDeath.transform.ScaleX(spawnedDeath.transform.localScale.x * appearanceTurnDirection));
		}
	}
}
