/*
 * Tests whether this UI element's rectangle falls inside a camera's view frustum. It reads the
 * four world corners into a reused array, builds an axis-aligned box from them and tests that box
 * against the camera's frustum planes.
 */
using UnityEngine;

namespace View.Components
{
    public class CheckRectTransformVisible : MonoBehaviour
    {
        public bool IsVisible(Camera camera)
        {
            // The RectTransform is looked up on the first call only and cached after that.
            if (!_transform)
            {
                _transform = GetComponent<RectTransform>();
            }
            
            _transform.GetWorldCorners(_corners);
            var bounds = CornersToBounds(_corners);
            return GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(camera), bounds);
        }
        
        private static Bounds CornersToBounds(Vector3[] corners) 
        {
            // Unity returns the corners as bottom-left, top-left, top-right, bottom-right. For
            // corners (0,0), (0,2), (4,2) and (4,0), the center is (2,1) and the size is the
            // diagonal (4,2).
            var center = new Vector3((corners[0].x + corners[3].x) / 2, (corners[0].y + corners[1].y) / 2, corners[0].z);
            var size = corners[2] - corners[0];

            return new Bounds(center, size);
        }

        private RectTransform _transform;
        private readonly Vector3[] _corners = new Vector3[4];
    }
}
