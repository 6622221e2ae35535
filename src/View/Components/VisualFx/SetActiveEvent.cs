/*
 * Exposes methods that activate and deactivate two object lists, meant to be called from event
 * wiring rather than code; null lists are skipped.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace View.Components.VisualFx
{
    public class SetActiveEvent : MonoBehaviour
    {
        public List<GameObject> ObjectsToActivate;
        public List<GameObject> ObjectsToDeactivate;

        [UsedImplicitly]
        public void ActivateObjects()
        {
            ObjectsToActivate?.ForEach(x => x.SetActive(true));
        }

        [UsedImplicitly]
        public void DeactivateObjects()
        {
            ObjectsToDeactivate?.ForEach(x => x.SetActive(false));
        }

        [UsedImplicitly]
        public void ActivateAndDeactivateObjects()
        {
            // Deactivating first means an object in both lists ends up active.
            DeactivateObjects();
            ActivateObjects();
        }
    }
}
