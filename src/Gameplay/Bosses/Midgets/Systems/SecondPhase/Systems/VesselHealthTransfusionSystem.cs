/*
 * At a fixed interval, and only while a vessel kill counter exists, heals each transfusing vessel
 * by 2% of its effective max HP per tick. When a vessel's rounded current HP reaches its cap, its
 * TransfusingHealth flag is cleared instead.
 */
using System.Collections.Generic;
using Assets.CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;
using UnityEngine;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
  public class VesselHealthTransfusionSystem : RarelyExecuteSystem
  {
    /// <summary>
    /// Buffered because clearing TransfusingHealth removes the vessel from the group mid-loop.
    /// </summary>
    private readonly List<GameEntity> _buffer = new List<GameEntity>(2);

    private readonly IGroup<GameEntity> _vessels;
    private readonly IGroup<BossEntity> _vesselCounters;

    public VesselHealthTransfusionSystem(GameContext game, BossContext midgetBoss, ITime time, float interval) : base(interval, time)
    {
      _vesselCounters = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.KilledVessels, BossMatcher.BossDependant));

      _vessels = game.GetGroup(
        GameMatcher.AllOf(
          GameMatcher.BossAdd,
          GameMatcher.TransfusionCapHpPercents,
          GameMatcher.TransfusingHealth,
          GameMatcher.Affectable));
    }

    protected override void Execute()
    {
      foreach (BossEntity counter in _vesselCounters)
      foreach (GameEntity vessel in _vessels.GetEntities(_buffer))
      {
        // The cap is a fraction of max HP. For example, max 500 with cap 0.6 gives 300.
        float maxAllowedHp = Mathf.Round(vessel.Affectable.MaxHp.Effective * vessel.TransfusionCapHpPercents);

        if (Mathf.Round(vessel.Affectable.CurrentHp) < maxAllowedHp)
        {
          vessel.isTransfusingHealth = true;
          // With max 500 this adds 10 per tick, so a vessel at 290 reaches 300 and stops on the
          // next pass.
          vessel.Affectable.ModifyCurrentHp(2 * vessel.Affectable.MaxHp.Effective / 100);
        }
        else
          vessel.isTransfusingHealth = false;
      }
    }
  }
}
