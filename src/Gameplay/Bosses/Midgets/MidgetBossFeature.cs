/*
 * Groups the Midget boss systems, adding the first-phase feature before the second so first-phase
 * systems run first in each pass.
 */
using Gameplay.Bosses.Midgets.Systems.FirstPhase;
using Gameplay.Bosses.Midgets.Systems.SecondPhase;
using Infrastructure.Injection.Systems;

namespace Gameplay.Bosses.Midgets
{
    public class MidgetBossFeature : Feature
    {
        public MidgetBossFeature(ISystemFactory systems)
        {
            Add(systems.Create<FirstPhaseFeature>());
            Add(systems.Create<SecondPhaseFeature>());
        }
    }
}
