/*
 * Destroys every PlacedLastHit marker in the cleanup phase, so each marker made by LastHitSystem
 * is seen by that frame's execute systems only.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.LastHit
{
  public class CleanupLastHitsSystem : BufferedCleanupSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _lastHits;

    public CleanupLastHitsSystem(GameContext context) =>
      _lastHits = context.GetGroup(GameMatcher.PlacedLastHit);

    protected override void Cleanup()
    {
      foreach (GameEntity lastHitEntity in _lastHits.GetEntities(Buffer))
        lastHitEntity.Destroy();
    }
  }
}
