/*
 * Shows a map icon for a Checkpoint: opaque once the checkpoint has been seen and hidden before
 * that. Initialize stores the checkpoint, subscribes to BecameSeen and applies the current state.
 * OnDestroy unsubscribes only if a checkpoint was set.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Map
{
    public class MapWound : MonoBehaviour
    {
        public Image Image;

        private Checkpoint _checkpoint;

        public void Initialize(Checkpoint checkpoint)
        {
            _checkpoint = checkpoint;
            _checkpoint.BecameSeen += OnStateChanged;
            UpdateState();
        }

        private void OnDestroy()
        {
            if (!_checkpoint)
                return;
            
            _checkpoint.BecameSeen -= OnStateChanged;
        }

        private void UpdateState() =>
            Image.Alpha(_checkpoint.Seen ? 1 : 0);

        private void OnStateChanged() =>
            UpdateState();
    }
}
