/*
 * Shows the location's victory announcement after a delay when a boss entity gets Killed.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers.Locations;
using Common;
using Entitas;
using Infrastructure.Injection;
using UnityEngine;

namespace Gameplay.ViewInfrastructure.EnemyDeath
{
	public class VictoryAnnouncementSystem : ReactiveSystem<GameEntity>
	{
		private const float AnnouncementDelay = 3;

		private readonly LazyResolve<LocationContainer> _location;

		public VictoryAnnouncementSystem(GameContext game, LazyResolve<LocationContainer> location) : base(game) => 
			_location = location;

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
			context.CreateCollector(GameMatcher.Killed.Added());

		protected override bool Filter(GameEntity entity) =>
			entity.isKilled && entity.isBoss;

		protected override void Execute(List<GameEntity> entities)
		{
			// One delayed announcement is scheduled per Execute call, not per entity, so bosses
			// killed in the same batch yield a single announcement.
			Delay.WithCoroutineFor(AnnouncementDelay)
				.Done(() =>
				{
					// The prefab is read from the lazily resolved location only when the delay
					// finishes, and nothing is spawned if it is unset.
					if (_location.Value.VictoryAnnouncementPrefab != null)
						Object.Instantiate(_location.Value.VictoryAnnouncementPrefab);
				});
		}
	}
}
