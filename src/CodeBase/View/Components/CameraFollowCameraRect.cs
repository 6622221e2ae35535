/*
 * Copies the main camera's viewport rect onto this camera every frame, so both cameras render into
 * the same screen area.
 */
using UnityEngine;

namespace CodeBase.View.Components
{
    [RequireComponent(typeof(Camera))]
    public class CameraFollowCameraRect : MonoBehaviour
    {
        public Camera MainCamera;

        private Camera _currentCamera;

        private void Start() => _currentCamera = GetComponent<Camera>();

        private void LateUpdate()
        {
            // LateUpdate runs after the Update calls of other scripts, so a rect changed this
            // frame is copied in the same frame.
            _currentCamera.rect = MainCamera.rect;
        }
    }
}
