/*
 * Queues a stat recalculation whenever the set of active stat changers changes. The collector
 * records entities entering or leaving the group of StatChanged affections that have a Target and
 * lack ProcessingFinished. A new change and one that finishes or is removed therefore both trigger
 * a request. Each Execute creates one RequestStatRecalculate entity per distinct target and then
 * clears the collector.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StatChanges
{
  public class WatchStatAffectionChangeSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
  {
    private readonly ICollector<AffectionEntity> _addedOrRemoved;
    private readonly IGroup<AffectionEntity> _statChangers;

    public WatchStatAffectionChangeSystem(AffectionContext affections)
    {
      _statChangers = affections.GetGroup(AffectionMatcher
        .AllOf(AffectionMatcher.StatChanged, AffectionMatcher.Target)
        .NoneOf(AffectionMatcher.ProcessingFinished));

      _addedOrRemoved = _statChangers.CreateCollector(GroupEvent.AddedOrRemoved);
    }

    public override void Execute()
    {
      if (_addedOrRemoved.count > 0)
        RequestRecalculateStatsOnTargets();

      _addedOrRemoved.ClearCollectedEntities();
    }

    private void RequestRecalculateStatsOnTargets()
    {
      foreach (IAffectable target in Targets())
        CreateAffectionEntity
          .Empty()
          .AddTarget(target)
          .isRequestStatRecalculate = true;
    }

    /// <summary>
    /// Collected entities that fail IsSafeEnabled are skipped, and Distinct keeps one request per
    /// target even when several of its changers moved.
    /// </summary>
    private IEnumerable<IAffectable> Targets() => _addedOrRemoved
      .collectedEntities
      .Where(x => x.IsSafeEnabled())
      .Select(e => e.Target)
      .Distinct();

    public void TearDown()
    {
      _addedOrRemoved.ClearCollectedEntities();
      _addedOrRemoved.Deactivate();
    }
  }
}
