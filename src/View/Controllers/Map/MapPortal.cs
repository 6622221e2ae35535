/*
 * Shows a map icon for a SaveMenuInteractor: fully opaque once the portal has been seen and
 * invisible before that. Initialize stores the portal, subscribes to BecameSeen and applies the
 * current state. OnDestroy unsubscribes only if a portal was set.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Map
{
    public class MapPortal : MonoBehaviour
    {
        public Image Image;
        
        private SaveMenuInteractor _portal;

        public void Initialize(SaveMenuInteractor portal)
        {
            _portal = portal;
            _portal.BecameSeen += OnStateChanged;
            UpdateState();
        }

        private void OnDestroy()
        {
            if (!_portal)
                return;
            
            _portal.BecameSeen -= OnStateChanged;
        }

        private void UpdateState() => 
            Image.Alpha(_portal.Seen ? 1 : 0);

        private void OnStateChanged() => 
            UpdateState();
    }
}
