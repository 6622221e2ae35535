/*
 * A ScrollRect that ignores drag events moving 1.1 units or less on both axes and passes larger
 * moves to the normal drag handling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.CodeBase.View.UI.UIControls
{
    public class MapScrollRect : ScrollRect
    {
        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
        }

        public override void OnDrag(PointerEventData eventData)
        {
            // For example, a delta of (1, 0.5) is dropped, while (1.2, 0) scrolls.
            if (Mathf.Abs(eventData.delta.x) > 1.1f || Mathf.Abs(eventData.delta.y) > 1.1f)
            {
                base.OnDrag(eventData);
            }
        }
    }
}
