/*
 * At a fixed interval, while a vessel kill counter exists, finds the vessel with the highest HP
 * percentage. Every other vessel gets that percentage as its transfusion cap and is switched to
 * transfusing, so VesselHealthTransfusionSystem heals the weaker vessels up to the leader's level.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
  public class WatchVesselTransfusionCapSystem : RarelyExecuteSystem
  {
    private readonly IGroup<GameEntity> _vessels;
    private readonly IGroup<BossEntity> _vesselCounters;

    public WatchVesselTransfusionCapSystem(GameContext game, BossContext midgetBoss, ITime time, float interval) : base(interval, time)
    {
      _vesselCounters = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.KilledVessels, BossMatcher.BossDependant));

      _vessels = game.GetGroup(
        GameMatcher.AllOf(
          GameMatcher.BossAdd,
          GameMatcher.BossDependant,
          GameMatcher.Affectable
        ));
    }

    protected override void Execute()
    {
      foreach (BossEntity counter in _vesselCounters)
      {
        GameEntity healthiest = _vessels
          .AsEnumerable()
          .FindMax(x => x.Affectable.CurrentHpPercentage);

        foreach (GameEntity vessel in _vessels)
        {
          if (vessel == healthiest)
            continue;

          // For example, vessels at 0.8 and 0.5 leave the 0.8 one untouched and give the 0.5 one a
          // cap of 0.8.
          vessel.ReplaceTransfusionCapHpPercents(healthiest.Affectable.CurrentHpPercentage);
          vessel.isTransfusingHealth = true;
        }
      }
    }
  }
}
