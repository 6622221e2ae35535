/*
 * Adds one to the player's death count for each hero entity that gets Killed.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using Entitas;

namespace Gameplay.ViewInfrastructure.HeroDeath
{
	public class UpdateDeathCounterSystem : ReactiveSystem<GameEntity>
	{
		private readonly Battle _battle;

		public UpdateDeathCounterSystem(GameContext game, Battle battle) : base(game) => 
			_battle = battle;

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
			context.CreateCollector(GameMatcher.Killed.Added());

		/// <summary>
		/// Rechecking isKilled at execute time skips a hero whose Killed flag was cleared again
		/// after the collector picked it up.
		/// </summary>
		protected override bool Filter(GameEntity entity) =>
			entity.isHero && entity.isKilled;

		protected override void Execute(List<GameEntity> killed)
		{
			foreach (GameEntity entity in killed)
			{
				Assets.CodeBase.Gameplay.Player.Get.Stats.DeathCount++;
			}
		}
	}
}
