// Stand-in for the Unity engine: cameras with real screen/world conversions, the screen, the cursor and the input queries (no device: a caller presses keys and buttons and moves the pointer).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// True by default here, whereas a new Unity camera is perspective.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            // Unity has no fallback here: it returns null when no enabled camera is tagged
            // MainCamera.
            get
            {
                Camera first = null;
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (!camera.isActiveAndEnabled)
                        continue;
                    if (camera.CompareTag("MainCamera"))
                        return camera;
                    if (first == null)
                        first = camera;
                }
                return first;
            }
        }

        public int pixelWidth => Mathf.RoundToInt((targetTexture != null ? targetTexture.width : Screen.width) * rect.width);
        public int pixelHeight => Mathf.RoundToInt((targetTexture != null ? targetTexture.height : Screen.height) * rect.height);
        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

        /// <summary>
        /// Draws nothing; Unity renders the camera's view into its target.
        /// </summary>
        public void Render()
        {
        }

        // Half the view's width and height at the given distance in front of the camera.
        private Vector2 HalfExtents(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            Transform t = transform;
            return t.position
                   + t.right * ((position.x * 2f - 1f) * half.x)
                   + t.up * ((position.y * 2f - 1f) * half.y)
                   + t.forward * position.z;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 offset = position - t.position;
            float z = Vector3.Dot(offset, t.forward);
            Vector2 half = HalfExtents(z);
            float x = half.x != 0f ? Vector3.Dot(offset, t.right) / half.x : 0f;
            float y = half.y != 0f ? Vector3.Dot(offset, t.up) / half.y : 0f;
            return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x - rect.x * FullWidth) / Mathf.Max(1, pixelWidth);
            float y = (position.y - rect.y * FullHeight) / Mathf.Max(1, pixelHeight);
            return ViewportToWorldPoint(new Vector3(x, y, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth + rect.x * FullWidth, v.y * pixelHeight + rect.y * FullHeight, v.z);
        }

        private int FullWidth => targetTexture != null ? targetTexture.width : Screen.width;
        private int FullHeight => targetTexture != null ? targetTexture.height : Screen.height;
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 a, Vector3 b, Vector3 c)
        {
            normal = Vector3.Normalize(Vector3.Cross(b - a, c - a));
            distance = -Vector3.Dot(normal, a);
        }

        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            var planes = new Plane[6];
            CalculateFrustumPlanes(camera, planes);
            return planes;
        }

        // Left, right, bottom, top, near, far; normals point into the view.
        public static void CalculateFrustumPlanes(Camera camera, Plane[] planes)
        {
            float n = camera.nearClipPlane;
            float f = camera.farClipPlane;
            Vector3 n00 = camera.ViewportToWorldPoint(new Vector3(0f, 0f, n));
            Vector3 n10 = camera.ViewportToWorldPoint(new Vector3(1f, 0f, n));
            Vector3 n01 = camera.ViewportToWorldPoint(new Vector3(0f, 1f, n));
            Vector3 n11 = camera.ViewportToWorldPoint(new Vector3(1f, 1f, n));
            Vector3 f00 = camera.ViewportToWorldPoint(new Vector3(0f, 0f, f));
            Vector3 f10 = camera.ViewportToWorldPoint(new Vector3(1f, 0f, f));
            Vector3 f01 = camera.ViewportToWorldPoint(new Vector3(0f, 1f, f));
            Vector3 f11 = camera.ViewportToWorldPoint(new Vector3(1f, 1f, f));
            Vector3 inside = (n00 + n11 + f00 + f11) * 0.25f;
            planes[0] = Facing(new Plane(n00, n01, f00), inside);
            planes[1] = Facing(new Plane(n10, n11, f10), inside);
            planes[2] = Facing(new Plane(n00, n10, f00), inside);
            planes[3] = Facing(new Plane(n01, n11, f01), inside);
            planes[4] = Facing(new Plane(n00, n10, n01), inside);
            planes[5] = Facing(new Plane(f00, f10, f01), inside);
        }

        private static Plane Facing(Plane plane, Vector3 inside)
        {
            if (plane.GetDistanceToPoint(inside) < 0f)
            {
                plane.normal = -plane.normal;
                plane.distance = -plane.distance;
            }
            return plane;
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane plane in planes)
            {
                Vector3 e = bounds.extents;
                Vector3 n = plane.normal;
                Vector3 farthest = bounds.center + new Vector3(n.x >= 0f ? e.x : -e.x, n.y >= 0f ? e.y : -e.y, n.z >= 0f ? e.z : -e.z);
                if (plane.GetDistanceToPoint(farthest) < 0f)
                    return false;
            }
            return true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 until SetResolution applies a new one at once; Unity
        /// reports the real window size and switches resolution only when the frame ends.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public class Display
    {
        public static Display main { get; } = new Display();

        /// <summary>
        /// Fixed values here; Unity gives the native resolution of the monitor.
        /// </summary>
        public int systemWidth => 1920;
        public int systemHeight => 1080;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
        internal static Texture2D Texture;
        internal static Vector2 Hotspot;

        /// <summary>
        /// cursorMode is ignored; Unity draws the cursor in software for ForceSoftware.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Texture = texture;
            Hotspot = hotspot;
        }
    }

    // No device is read: keys and buttons are up and the pointer rests at the origin until a caller
    // sets them. A key or button set down is held until set up; GetKeyDown/GetKeyUp and GetMouseButtonDown/
    // GetMouseButtonUp answer in the next frame EngineLoop.Frame runs after the change (Time.frameCount),
    // as the engine reads input as a frame begins.
    public static class Input
    {
        static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrames = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> upFrames = new Dictionary<KeyCode, int>();
        static readonly HashSet<int> heldButtons = new HashSet<int>();
        static readonly Dictionary<int, int> buttonDownFrames = new Dictionary<int, int>();
        static readonly Dictionary<int, int> buttonUpFrames = new Dictionary<int, int>();

        // Stand-in only: settable, as a caller moves the pointer.
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Always zero here, so no scrolling is ever seen; Unity gives the wheel's movement in the
        /// current frame.
        /// </summary>
        public static Vector2 mouseScrollDelta => Vector2.zero;

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => downFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => upFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;
        public static bool GetMouseButton(int button) => heldButtons.Contains(button);
        public static bool GetMouseButtonDown(int button) => buttonDownFrames.TryGetValue(button, out int frame) && frame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => buttonUpFrames.TryGetValue(button, out int frame) && frame == Time.frameCount;

        // Stand-in only: the caller presses (down) or releases a key; setting it as it already is changes nothing.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down ? heldKeys.Add(key) : heldKeys.Remove(key))
            {
                (down ? downFrames : upFrames)[key] = Time.frameCount + 1;
            }
        }

        // Stand-in only: the caller presses (down) or releases a mouse button; setting it as it already is changes nothing.
        public static void SetMouseButton(int button, bool down)
        {
            if (down ? heldButtons.Add(button) : heldButtons.Remove(button))
            {
                (down ? buttonDownFrames : buttonUpFrames)[button] = Time.frameCount + 1;
            }
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
