/*
 * Destroys every game entity that is ready to visualize unless it is flagged to stay alive until
 * its effect is unapplied.
 */
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class DestroyFxMarkersSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _markers;

    public DestroyFxMarkersSystem(GameContext game)
    {
      _markers = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.ReadyToVisualize)
        .NoneOf(GameMatcher.AliveUntilEffectUnapplied));
    }

    public override void Execute()
    {
      // Iterates a buffered copy, since each Destroy removes the entity from the group being read.
      foreach (GameEntity marker in _markers.GetEntities(Buffer)) 
        marker.Destroy();
    }
  }
}
