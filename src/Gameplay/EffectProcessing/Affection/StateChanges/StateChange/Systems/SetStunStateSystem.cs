/*
 * Derives each target's stunned state from the number of active stun affections on it. Stun
 * affections entering or leaving the group are collected, and on Execute each affected target is
 * recounted. The target counts as stunned while at least one stun remains. The result goes to the
 * target's State and, when there is one, to the Stunned flag of its attached GameEntity, which the
 * hero and enemy stun systems react to.
 */
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Common.Systems;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
  public class SetStunStateSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
  {
    private readonly IGroup<AffectionEntity>     _stunAppliers;
    private readonly ICollector<AffectionEntity> _addedOrRemoved;

    public SetStunStateSystem(AffectionContext affections)
    {
      _stunAppliers = affections
        .GetGroup(AffectionMatcher
          .AllOf(AffectionMatcher.Stun, AffectionMatcher.Target)
          .NoneOf(AffectionMatcher.ProcessingFinished));

      _addedOrRemoved = _stunAppliers.CreateCollector(GroupEvent.AddedOrRemoved);
    }

    public override void Execute()
    {
      if (_addedOrRemoved.collectedEntities.Count == 0) return;

      foreach (IGrouping<IAffectable, AffectionEntity> entitiesOnTarget in _addedOrRemoved.collectedEntities
        .Where(x => x.IsSafeEnabled())
        .GroupBy(x => x.Target))
      {
        IAffectable target = entitiesOnTarget.Key;
        
        // Counting instead of toggling keeps overlapping stuns correct: with two stuns on a
        // target, ending one leaves a count of 1 and the target stays stunned.
        bool isStunned = Stuns(target) > 0;
        
        target.State.SetStunned(isStunned);

        GameEntity gameEntity = target.AttachedEntity();
        if (gameEntity != null)
          gameEntity.isStunned = isStunned;
      }

      _addedOrRemoved.ClearCollectedEntities();
    }

    private int Stuns(IAffectable on) => _stunAppliers
      .GetEntities(Buffer)
      .Count(x => x.Target == on);

    public void TearDown()
    {
      _addedOrRemoved.ClearCollectedEntities();
      _addedOrRemoved.Deactivate();
    }
  }
}
