/*
 * Shows a campfire's map icon only once the campfire has been seen and its fire state is Enkindled
 * or a later value. Initialize subscribes to the campfire's state and seen events and applies the
 * current state at once; OnDestroy unsubscribes.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Map
{
    public class MapCampfire : MonoBehaviour
    {
        public Image Image;

        private Campfire _campfire;

        public void Initialize(Campfire campfire)
        {
            _campfire = campfire;
            _campfire.StateChanged += OnStateChanged;
            _campfire.BecameSeen += OnStateChanged;

            UpdateState();
        }

        private void OnDestroy()
        {
            // Unity's object test also fails for a campfire that has already been destroyed, or
            // when Initialize never ran, and the unsubscription is then skipped.
            if (!_campfire)
                return;
            
            _campfire.StateChanged -= OnStateChanged;
            _campfire.BecameSeen -= OnStateChanged;
        }

        private void UpdateState()
        {
            // Relies on FireState values being ordered so that every state from Enkindled upward
            // counts as lit. The icon is hidden with alpha 0 rather than deactivated.
            Image.Alpha(_campfire.Seen && _campfire.ActiveState >= Campfire.FireState.Enkindled ? 1 : 0);
        }

        private void OnStateChanged()
        {
            UpdateState();
        }
    }
}
