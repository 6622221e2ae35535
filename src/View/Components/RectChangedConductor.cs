/*
 * Relays Unity's dimension-change callback to a serializable UnityEvent that passes this object's
 * RectTransform, so listeners wired in the Inspector or in code can react to layout size changes.
 */
using UnityEngine;
using UnityEngine.Events;

namespace View.Components
{
    [RequireComponent(typeof(RectTransform))]
    public class RectChangedConductor : MonoBehaviour
    {
        [System.Serializable]
        public class RectChangedEvent : UnityEvent<RectTransform> { }
        
        public RectChangedEvent Changed = new RectChangedEvent();
        
        private RectTransform _rectTransform;

        private void Awake()
        {
            // Cached once here; RequireComponent keeps a RectTransform on this object for the
            // cast.
            _rectTransform = transform as RectTransform;
        }

        private void OnRectTransformDimensionsChange()
        {
            Changed.Invoke(_rectTransform);
        }
    }
}
