/*
 * Groups the hero death systems in run order: achievements, death animation, death counter, battle
 * clearing, then respawn, passing each the shared objects it needs from the static Game class.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Infrastructure.Injection;
using Infrastructure.Injection.Systems;
using static Assets.CodeBase.Common.Game;

namespace Gameplay.ViewInfrastructure.HeroDeath
{
	public sealed class HeroDeathFeature : Feature
	{
		public HeroDeathFeature(ISystemFactory systems, LazyResolve<GameplayStateMachine> stateMachine, GameContext game)
		{
			Add(systems.Create<HeroSuicideAchievementUpdateSystem>(Hero));
			// The state machine is resolved here, once, when the feature is built.
			Add(systems.Create<HeroDeathSystem>(stateMachine.Value, Camera));
			Add(new UpdateDeathCounterSystem(game, Battle));
			Add(new ClearBattleOnHeroDeathSystem(game, Battle));
			Add(systems.Create<RespawnPlayerSystem>(stateMachine.Value, Camera, Hero, Location));
		}
	}
}
