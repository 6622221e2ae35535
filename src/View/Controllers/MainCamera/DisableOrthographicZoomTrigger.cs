/*
 * Turns the camera controller's OrthographicZoom component on or off, according to Mode, when the
 * player's trigger collider enters. It also re-enables zoom whenever the player dies. The death
 * handler is subscribed in OnStart and removed in CleanUp, so zoom that a trigger disabled comes
 * back on death.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.MainCamera;
using UnityEngine;
using Zenject;

namespace View.Controllers.MainCamera
{
    public class DisableOrthographicZoomTrigger : Assets.CodeBase.View.Controllers.ControllerBase
    {
        /// <summary>
        /// Chosen per trigger: Enables switches zoom on when entered, Disables switches it off.
        /// </summary>
        public TriggerMode Mode;
        private CameraController _cameras;
        
        [Inject]
        public void Construct(CameraController cameras) =>
            _cameras = cameras;
        
        protected override void OnStart()
        {
            base.OnStart();
            Player.Died += EnableOrthographicZoom;
        }
        
        /// <summary>
        /// Only colliders on the "PlayerTrigger" layer count. Leaving the trigger does nothing, so
        /// the zoom state persists after exit.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.IsOfLayer("PlayerTrigger"))
                return;
            
            switch (Mode)
            {
                case TriggerMode.Enables:
                    EnableOrthographicZoom();
                    break;
                case TriggerMode.Disables:
                    DisableOrthographicZoom();
                    break;
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Player.Died -= EnableOrthographicZoom;
        }

        private void DisableOrthographicZoom() =>
            _cameras.OrthographicZoom.enabled = false;

        private void EnableOrthographicZoom() =>
            _cameras.OrthographicZoom.enabled = true;

        public enum TriggerMode
        {
            Enables,
            Disables
        }
    }
}
