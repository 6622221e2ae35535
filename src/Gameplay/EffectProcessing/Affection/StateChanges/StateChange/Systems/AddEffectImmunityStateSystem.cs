/*
 * Keeps each target's effect-immunity count in step with its live effect-immune affections. The
 * collector records affections that enter or leave the filtered group, and Execute groups those by
 * target. It then recounts only the targets they touch.
 */
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
  public class AddEffectImmunityStateSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
  {
    private readonly IGroup<AffectionEntity> _effectImmunityAppliers;
    private readonly ICollector<AffectionEntity> _addedOrRemoved;

    public AddEffectImmunityStateSystem(AffectionContext affections)
    {
      _effectImmunityAppliers =
        affections.GetGroup(AffectionMatcher
          .AllOf(AffectionMatcher.EffectImmune, AffectionMatcher.Target)
          .NoneOf(AffectionMatcher.ProcessingFinished));

      _addedOrRemoved =
        _effectImmunityAppliers.CreateCollector(GroupEvent.AddedOrRemoved);
    }
    
    public override void Execute()
    {
      foreach (var changes in _addedOrRemoved.collectedEntities
        .GroupBy(x => x.Target))
      {
        IAffectable key = changes.Key;
        key.State.SetEffectImmune(Effects(key));
      }
      
      _addedOrRemoved.ClearCollectedEntities();
    }
        
    /// <summary>
    /// Counts over the whole current group, not just the changed entities, so a removed affection
    /// no longer counts. With three on a target and one finishing, the target gets 2.
    /// </summary>
    private int Effects(IAffectable on) =>
      _effectImmunityAppliers.GetEntities(Buffer).Count(x => x.Target == on);

    public void TearDown()
    {
      _addedOrRemoved.ClearCollectedEntities();
      _addedOrRemoved.Deactivate();
    }
  }
}
