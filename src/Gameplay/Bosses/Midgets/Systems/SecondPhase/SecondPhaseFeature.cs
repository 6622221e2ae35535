/*
 * Assembles the Midget boss's second-phase systems in run order: entering and setting up the
 * phase, casting Devastate and its explosion, then counting killed vessels, interrupting on those
 * kills, and vessel health transfusion.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems;
using Infrastructure.Injection.Systems;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase
{
    public sealed class SecondPhaseFeature : Feature
    {
        public SecondPhaseFeature(ISystemFactory systems)
        {
            Add(systems.Create<MonitorSecondPhaseEnterSystem>());
            Add(systems.Create<SetupMidgetBossSecondPhaseSystem>(Repo.Enemies));
            Add(systems.Create<CastDevastateSystem>(Game.SceneTextMaker));
            Add(systems.Create<DevastatingExplodeOnSuccessfulCastSystem>(Game.Camera, Game.SceneTextMaker));
            Add(systems.Create<CountKilledVesselsSystem>());
            Add(systems.Create<InterruptOnVesselsKilledSystem>());
            // These constants are handed to each system's constructor through systems.Create.
            Add(systems.Create<WatchVesselTransfusionCapSystem>(2.5f));
            Add(systems.Create<VesselHealthTransfusionSystem>(0.02f));
        }
    }
}
