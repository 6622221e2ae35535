/*
 * Stretches this object's vertical scale with the game camera's orthographic size on every frame,
 * after camera movement has been applied.
 */
using UnityEngine;
using Assets.CodeBase.View.Controllers.MainCamera;
using Zenject;

namespace View.Components
{
    public class OnZoomCameraScaler : MonoBehaviour
    {
        private Camera _camera;

        [Inject]
        private void Construct(CameraController cameraController)
        {
            _camera = cameraController.Camera.GameCamera;
        }

        private void LateUpdate()
        {
            var locTransform = transform;
            // Only the y scale follows the zoom. An orthographic size of 7.2 gives a y scale of
            // 7.2 / 3.6 = 2.
            locTransform.localScale = new Vector3(1, _camera.orthographicSize / 3.6f, 1);
        }
    }
}
