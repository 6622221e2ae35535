/*
 * Groups the four boss phase monitors into one Entitas Feature, created by the injected system
 * factory and run second to fifth in the order added. If several phase conditions hold on the same
 * run, the later system's ReplacePhase wins.
 */
using Entitas;
using Infrastructure.Injection.Systems;

namespace Gameplay.Bosses.Common.PhaseChange {
  public class BossPhaseChangeFeature : Feature {
    public BossPhaseChangeFeature(ISystemFactory systems) {
      Add(systems.Create<MonitorSecondPhaseEnterSystem>());
      Add(systems.Create<MonitorThirdPhaseEnterSystem>());
      Add(systems.Create<MonitorFourthPhaseEnterSystem>());
      Add(systems.Create<MonitorFifthPhaseEnterSystem>());
    }
  }
}
