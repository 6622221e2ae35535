/*
 * Groups the view-side features, running camera shake before the hero death systems in each phase.
 */
using CodeBase.Gameplay.ViewInfrastructure.CameraShake;
using Gameplay.ViewInfrastructure.HeroDeath;
using Infrastructure.Injection.Systems;

namespace Gameplay.ViewInfrastructure
{
	public sealed class ViewInfrastructureFeature : Feature
	{
		public ViewInfrastructureFeature(ISystemFactory systems)
		{
			Add(systems.Create<CameraShakeFeature>());
			Add(systems.Create<HeroDeathFeature>());
		}
	}
}
