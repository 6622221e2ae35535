/*
 * Each Execute, projects every DefencePivotTransform into screen coordinates through the camera
 * controller's game camera and stores the result as DefencePivotScreenPosition. Entities rejected
 * by the IsDestroyedOrNull check are skipped and keep their last stored position.
 */
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Combat.LockTarget
{
  using Common.Extensions;

  public class UpdateScreenDefencePivotPositionSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _targetsToLockOn;
    private readonly CameraController _camera;

    public UpdateScreenDefencePivotPositionSystem(GameContext game, CameraController cameraController)
    {
      _camera = cameraController;
      _targetsToLockOn = game.GetGroup(GameMatcher.AllOf(GameMatcher.DefencePivotTransform));
    }

    public override void Execute()
    {
      foreach (GameEntity target in _targetsToLockOn)
      {
        // Iterating the live group is fine here, because replacing the screen position does not
        // change group membership, which depends only on DefencePivotTransform.
        if (target.DefencePivotTransform.IsDestroyedOrNull() == false)
          target.ReplaceDefencePivotScreenPosition(
            _camera
              .Camera.GameCamera
              .WorldToScreenPoint(target.DefencePivotTransform.position));
      }
    }
  }
}
