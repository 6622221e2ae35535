/*
 * Picks the left or right splatter from the camera's window direction and starts it unless it is
 * already playing. Construct also points the overlay canvas at the game camera.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.PlayerInput.Commands;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Fx.Overlay
{
  public class SideBloodSplatters : MonoBehaviour
  {
    public SideBloodSplatterFx Left;
    public SideBloodSplatterFx Right;

    private CameraController _cameraController;

    [SerializeField] private Canvas _canvas;

    [Inject]
    public void Construct(CameraController cameraController)
    {
      _cameraController = cameraController;
      // _canvas must already be assigned in the inspector when injection runs.
      _canvas.worldCamera = _cameraController.Camera.GameCamera;
    }

    public void Play()
    {
      SideBloodSplatterFx splatter = _cameraController.WindowDirection ==
                                     MoveDirection.Forward
        ? Left
        : Right;

      // A splatter that is still playing is not restarted, so repeated calls during its run are
      // ignored.
      if (splatter.IsPlaying)
        return;

      splatter.Activate();
    }
  }
}
