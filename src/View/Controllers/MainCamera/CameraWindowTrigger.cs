/*
 * Resizes the camera window while the player is inside a trigger area, using the injected
 * CameraController. On entry it records the current window size and resizes smoothly to TargetSize
 * over Duration. On exit with ResetSizeOnExit set, it cancels any running resize and resets the
 * window. Start records the starting size and calls TestTrigger after 0.1 seconds.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.MainCamera;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Zenject;

namespace View.Controllers.MainCamera
{
    public class CameraWindowTrigger : BaseTrigger
    {
        private Vector2 _startWindowSize;
        /// <summary>
        /// Refreshed on every entry, so it holds the window size from just before the latest
        /// resize.
        /// </summary>
        private Vector2 _initialWindowSize;
        
        public Vector2 TargetSize;
        public float Duration;
        public bool ResetSizeOnExit = false;
        private CameraController _cameras;

        [Inject]
        private void Construct(CameraController cameras) =>
            _cameras = cameras;

        private void Start()
        {
            // Without a ProCamera2D, Start skips both the size capture and the delayed TestTrigger
            // call.
            if (ProCamera2D == null) 
                return;
            
            _startWindowSize = _cameras.Window.CameraWindowRect.XY();
            _initialWindowSize = _startWindowSize;

            Common.Delay.WithCoroutineFor(0.1f).Done(TestTrigger);
        }

        protected override void EnteredTrigger()
        {
            base.EnteredTrigger();
            _initialWindowSize = _cameras.Window.CameraWindowRect.XY();
            _cameras.ResizeWindowSmoothly(TargetSize, Duration);
        }

        protected override void ExitedTrigger()
        {
            base.ExitedTrigger();

            if (ResetSizeOnExit)
            {
                _cameras.CancelSmoothWindowResize();
                _cameras.ResetCameraWindow();
            }
        }
    }
}
