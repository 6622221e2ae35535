// Stand-in for the Unity engine's RectTransformUtility (namespace UnityEngine): screen-to-rect maths for an orthographic or no camera.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // With no camera the screen point is the world point (overlay canvas); with a camera the
        // point is carried along the camera's forward axis onto the rect's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, 0f);
            if (cam != null)
            {
                Vector3 origin = cam.ScreenToWorldPoint(world);
                Vector3 direction = cam.transform.forward;
                Vector3 normal = rect.forward;
                float facing = Vector3.Dot(direction, normal);
                if (Mathf.Approximately(facing, 0f))
                    return false;
                float distance = Vector3.Dot(rect.position - origin, normal) / facing;
                world = origin + direction * distance;
            }

            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
