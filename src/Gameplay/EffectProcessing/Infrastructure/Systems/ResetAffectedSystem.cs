/*
 * Clears the Affected flag on every effect entity with an EffectId.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
  public class ResetAffectedSystem : BufferedExecuteSystem<EffectEntity>
  {
    private readonly IGroup<EffectEntity> _affected;

    public ResetAffectedSystem(EffectContext game) =>
      _affected = game.GetGroup(EffectMatcher
        .AllOf(EffectMatcher.EffectId, EffectMatcher.Affected));

    public override void Execute()
    {
      // Iterates a buffered copy because clearing Affected removes each entity from the group
      // mid-loop.
      foreach (EffectEntity effect in _affected.GetEntities(Buffer))
      {
        effect.isAffected = false;
      }
    }
  }
}
