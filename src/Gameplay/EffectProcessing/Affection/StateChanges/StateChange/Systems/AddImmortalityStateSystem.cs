/*
 * Recounts a target's immortality modifier from its live immortality affections whenever one of
 * them is added to or removed from the filtered group. The modifier therefore follows stacking and
 * expiry without scanning targets that did not change.
 */
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
  public class AddImmortalityStateSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
  {
    private readonly IGroup<AffectionEntity> _effectAppliers;
    private readonly ICollector<AffectionEntity> _addedOrRemoved;

    public AddImmortalityStateSystem(AffectionContext affections)
    {
      _effectAppliers =
        affections.GetGroup(AffectionMatcher
          .AllOf(AffectionMatcher.Immortality, AffectionMatcher.Target)
          .NoneOf(AffectionMatcher.ProcessingFinished));

      _addedOrRemoved =
        _effectAppliers.CreateCollector(GroupEvent.AddedOrRemoved);
    }
    
    public override void Execute()
    {
      foreach (var changes in _addedOrRemoved.collectedEntities
        .GroupBy(x => x.Target))
      {
        IAffectable key = changes.Key;
        key.State.SetImmortalModifier(Effects(key));
      }
      
      // Emptying the collector after the loop applies each change once; a change left in it would
      // recount its target again on the next frame.
      _addedOrRemoved.ClearCollectedEntities();
    }
        
    private int Effects(IAffectable on) =>
      _effectAppliers.GetEntities(Buffer).Count(x => x.Target == on);

    public void TearDown()
    {
      _addedOrRemoved.ClearCollectedEntities();
      _addedOrRemoved.Deactivate();
    }
  }
}
