/*
 * Destroys every effect-context entity that carries the Destructed component, each time the
 * cleanup step runs.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay
{
  public class CleanupDestructedEffectEntities : BufferedCleanupSystem<EffectEntity>
  {
    private readonly IGroup<EffectEntity> _destructed;

    public CleanupDestructedEffectEntities(EffectContext effectContext) : base(32) =>
      _destructed = effectContext.GetGroup(EffectMatcher
        .AllOf(EffectMatcher.Destructed));

    protected override void Cleanup()
    {
        // Copying the group into Buffer first lets Destroy drop entities from the group without
        // changing the list being looped over.
        foreach (var entity in _destructed.GetEntities(Buffer))
          entity.Destroy();
    }
  }
}
