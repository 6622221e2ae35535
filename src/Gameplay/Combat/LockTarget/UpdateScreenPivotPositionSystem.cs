/*
 * Each Execute, projects every PivotTransform into screen coordinates with the game camera and
 * stores the result as PivotScreenPosition. The lock-switching, lock-selection and rubber pivot
 * systems read that value. Entities rejected by the IsDestroyedOrNull check keep their last value.
 */
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Combat.LockTarget
{
  using Common.Extensions;

  public class UpdateScreenPivotPositionSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _targetsToLockOn;
    private readonly CameraController _camera;

    public UpdateScreenPivotPositionSystem(GameContext game, CameraController cameraController)
    {
      _camera = cameraController;
      _targetsToLockOn = game.GetGroup(GameMatcher.AllOf(GameMatcher.PivotTransform));
    }

    public override void Execute()
    {
      foreach (GameEntity target in _targetsToLockOn)
      {
        // Replace adds the component on first use and overwrites it afterwards, without changing
        // group membership.
        if (target.PivotTransform.IsDestroyedOrNull() == false)
          target.ReplacePivotScreenPosition(
            _camera
              .Camera.GameCamera
              .WorldToScreenPoint(target.PivotTransform.position));
      }
    }
  }
}
