/*
 * Tests whether this sprite's renderer bounds intersect a camera's view frustum, using the same
 * plane test as the RectTransform check.
 */
using UnityEngine;

namespace View.Components
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class CheckSpriteVisible : MonoBehaviour
    {
        private SpriteRenderer _spriteRenderer;

        public bool IsVisible(Camera camera)
        {
            // The SpriteRenderer is fetched on the first call; RequireComponent keeps it on the
            // same GameObject.
            if (!_spriteRenderer)
            {
                _spriteRenderer = GetComponent<SpriteRenderer>();
            }

            return GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(camera), _spriteRenderer.bounds);
        }
    }
}
