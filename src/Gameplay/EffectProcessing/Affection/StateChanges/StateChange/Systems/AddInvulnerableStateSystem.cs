/*
 * Follows the effect-immunity pattern for invulnerability. Entries into and exits from the
 * filtered group are batched per target, and each target's invulnerable modifier is set to how
 * many live invulnerability affections still point at it.
 */
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
  public class AddInvulnerableStateSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
  {
    private readonly IGroup<AffectionEntity> _invulnerabilityAppliers;
    private readonly ICollector<AffectionEntity> _addedOrRemoved;

    public AddInvulnerableStateSystem(AffectionContext affections)
    {
      _invulnerabilityAppliers =
        affections.GetGroup(AffectionMatcher
          .AllOf(AffectionMatcher.Invulnerable, AffectionMatcher.Target)
          .NoneOf(AffectionMatcher.ProcessingFinished));

      _addedOrRemoved =
        _invulnerabilityAppliers.CreateCollector(GroupEvent.AddedOrRemoved);
    }
    
    public override void Execute()
    {
      // A target whose last affection has just left still appears here through the removed entity,
      // so it is set to 0 rather than keeping its old count.
      foreach (var changes in _addedOrRemoved.collectedEntities
        .GroupBy(x => x.Target))
      {
        IAffectable key = changes.Key;
        key.State.SetInvulnerableModifier(Invulnerabilities(key));
      }
      
      _addedOrRemoved.ClearCollectedEntities();
    }
        
    private int Invulnerabilities(IAffectable on) =>
      _invulnerabilityAppliers.GetEntities(Buffer).Count(x => x.Target == on);

    public void TearDown()
    {
      _addedOrRemoved.ClearCollectedEntities();
      _addedOrRemoved.Deactivate();
    }
  }
}
