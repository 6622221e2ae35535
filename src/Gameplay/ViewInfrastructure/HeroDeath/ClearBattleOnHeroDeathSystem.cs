/*
 * Clears the current battle after Delay.For(1) once the hero entity gets Killed, if a battle had
 * begun.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using Common;
using Entitas;

namespace Gameplay.ViewInfrastructure.HeroDeath
{
	public class ClearBattleOnHeroDeathSystem : ReactiveSystem<GameEntity>
	{
		private readonly Battle _battle;

		public ClearBattleOnHeroDeathSystem(GameContext game, Battle battle) : base(game) => 
			_battle = battle;

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
			context.CreateCollector(GameMatcher.Killed.Added());

		protected override bool Filter(GameEntity entity) =>
			entity.isHero && entity.isKilled;

		protected override void Execute(List<GameEntity> killed)
		{
			foreach (GameEntity entity in killed)
			{
				// HasBegan is checked at the moment of death, not when the delay ends.
				if (_battle.HasBegan) 
					Delay.For(1, _battle.ClearBattle);
			}
		}
	}
}
