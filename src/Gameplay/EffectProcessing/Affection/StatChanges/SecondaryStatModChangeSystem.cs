/*
 * Adds secondary stat bonuses derived from primary stats when the player's stats are recalculated.
 * For each distinct player target in a batch, the system walks every configured primary stat
 * profile. For each coefficient, SecondaryStatsCalculator turns the primary stat's Mod into an
 * amount that is added to the Mod of the coefficient's stat. Because it adds rather than sets, it
 * relies on those Mods having been rebuilt first; otherwise each run stacks on top of the last.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Common.Extensions;
using Data.Stats;
using CodeBase.Gameplay.Mechanics;
using CodeBase.StaticData.Data;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.StatChanges
{
  public class SecondaryStatModChangeSystem : ReactiveSystem<AffectionEntity>
  {
    private readonly PrimaryStatsConfig _config;

    public SecondaryStatModChangeSystem(IContext<AffectionEntity> context, PrimaryStatsConfig config)
      : base(context) =>
      _config = config;

    protected override ICollector<AffectionEntity> GetTrigger(IContext<AffectionEntity> context) =>
      context.CreateCollector(AffectionMatcher.AllOf(AffectionMatcher.RequestStatRecalculate,
        AffectionMatcher.Target).Added());

    /// <summary>
    /// Only recalculation requests aimed at the player pass, so other targets get no secondary
    /// bonuses here.
    /// </summary>
    protected override bool Filter(AffectionEntity entity) => entity.hasTarget && entity.Target == Player.Get;

    protected override void Execute(List<AffectionEntity> entities)
    {
      var processed = new HashSet<IAffectable>();
      foreach (AffectionEntity entity in entities)
        if (processed.Add(entity.Target))
          ProcessTarget(entity.Target);
    }

    private void ProcessTarget(IAffectable target)
    {
      // Runs once per distinct target in a batch, so several requests for the player add the
      // increments only once.
      foreach (PrimaryStatProfile profile in _config.primaryStatProfiles)
        ProcessProfile(profile, target);
    }

    private void ProcessProfile(PrimaryStatProfile profile, IAffectable target)
    {
      foreach (StatCoefficient coefficient in profile.StatCoefficients)
      {
        // This reads the primary stat's Mod, not its Base. Profiles run in config order, so a
        // profile whose primary stat an earlier profile raised sees the raised Mod.
        float modification = SecondaryStatsCalculator.CalculateSecondaryStat(
            coefficient,
            target.MainStats[profile.PrimaryStat].Mod);

        target.MainStats.IncrementMod(coefficient.Stat, modification);
      }
    }
  }
}
