/*
 * Keeps this camera's orthographic size in step with CameraToFollow. Update copies the size only
 * when the two differ by more than 0.1, so 5.0 against 5.08 is left alone while 5.0 against 5.2
 * snaps to 5.2.
 */
using System;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using UnityEngine;

namespace View.Controllers.MainCamera
{
    [RequireComponent(typeof(Camera))]
    public class FollowOrthographicSize : ControllerBase
    {
        public Camera CameraToFollow;

        private Camera _thisCamera;
        private float _oldSize;

        protected override void OnAwake()
        {
            base.OnAwake();

            _thisCamera = GetComponent<Camera>();
            _oldSize = CameraToFollow.orthographicSize;
        }

        public override void Update()
        {
            base.Update();
            if (Math.Abs(_thisCamera.orthographicSize - CameraToFollow.orthographicSize) > 0.1f)
                _thisCamera.orthographicSize = CameraToFollow.orthographicSize;
        }
    }
}
