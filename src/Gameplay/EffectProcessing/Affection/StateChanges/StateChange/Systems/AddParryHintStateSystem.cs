/*
 * Turns the parry hint on or off per target. Whenever a parry-hint affection enters or leaves the
 * filtered group, each target it touches is flagged active while at least one such affection still
 * targets it.
 */
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
  public class AddParryHintStateSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
  {
    private readonly IGroup<AffectionEntity> _affections;
    private readonly ICollector<AffectionEntity> _addedOrRemoved;

    public AddParryHintStateSystem(AffectionContext affections)
    {
      _affections =
        affections.GetGroup(AffectionMatcher
          .AllOf(AffectionMatcher.ParryHint, AffectionMatcher.Target)
          .NoneOf(AffectionMatcher.ProcessingFinished));

      _addedOrRemoved = 
        _affections.CreateCollector(GroupEvent.AddedOrRemoved);
    }
    
    public override void Execute()
    {
      foreach (var changes in _addedOrRemoved.collectedEntities
        .GroupBy(x => x.Target))
      {
        IAffectable key = changes.Key;
        // Unlike the counting setters this passes a bool, so two overlapping hints look the same
        // as one, and the flag drops only when the count reaches 0.
        key.State.SetParryHintActive(Effects(key) > 0);
      }
      
      _addedOrRemoved.ClearCollectedEntities();
    }
        
    private int Effects(IAffectable on) =>
      _affections.GetEntities(Buffer).Count(x => x.Target == on);

    public void TearDown()
    {
      _addedOrRemoved.ClearCollectedEntities();
      _addedOrRemoved.Deactivate();
    }
  }
}
