/*
 * Map icon for a door or gate. It shows the Locked or Unlocked sprite to match the lock and is
 * visible only once the lock has been seen. It resubscribes to the lock's events in Initialize and
 * unsubscribes when destroyed.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;
using ModestTree;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Map
{
    public class MapDoor : MonoBehaviour
    {
        public Image Icon;
        public Sprite Unlocked, Locked;

        private Lock _door;

        public void Initialize(Lock door)
        {
            // Initialize is meant to run once per icon, and a second call trips this assertion.
            Assert.IsNull(_door);
            _door = door;
            _door.LockedChanged += UpdateState;
            _door.BecameSeen += UpdateState;
            
            UpdateState();
        }

        private void OnDestroy()
        {
            // Skips unsubscribing when Initialize never ran.
            if (_door == null)
                return;
            
            _door.LockedChanged -= UpdateState;
            _door.BecameSeen -= UpdateState;
        }

        private void UpdateState()
        {
            Icon.sprite = _door.Locked ? Locked : Unlocked;
            // Hidden with alpha, so the sprite still follows the lock state while the door is
            // unseen.
            Icon.Alpha(_door.Seen ? 1 : 0);
        }
    }
}
