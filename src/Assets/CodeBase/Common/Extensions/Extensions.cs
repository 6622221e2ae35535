/*
 * Static helper extensions used across the game: copy-and-modify Rect setters, Transform scale and
 * facing, string tidying, pipe helpers that run a delegate on a value and return a result,
 * GameObject activation and layer setting, and floor and visibility queries. Rect is a struct, so
 * each Rect helper edits its own copy and the caller must use the returned value. The facing
 * helpers read the hero through Game.Hero and store direction as the sign of localScale.x.
 * IsVisibleFrom reuses a static six-plane buffer from call to call.
 */
using UnityEngine;

namespace Assets.CodeBase.Common.Extensions
{
    public static class Extensions
    {
        #region RectExtensions
        
        /// <summary>
        /// Rect is passed by value, so these setters change only the local copy and return it; a
        /// call like rect.Width(5) without assigning the result leaves the caller's rect unchanged.
        /// </summary>
        public static Rect Width(this Rect rect, float width)
        {
            rect.width = width;
            return rect;
        }

        public static Rect Height(this Rect rect, float height)
        {
            rect.height = height;
            return rect;
        }

        /// <summary>
        /// Scales position as well as size about the origin, e.g. (2,4,10,6) by 0.5 gives
        /// (1,2,5,3).
        /// </summary>
        public static Rect ScaledBy(this Rect rect, float scale)
        {
            return new Rect(rect.x * scale, rect.y * scale, rect.width * scale, rect.height * scale);
        }
        
        public static Rect X(this Rect rect, float x)
        {
            rect.x = x;
            return rect;
        }
        
        public static Rect Y(this Rect rect, float y)
        {
            rect.y = y;
            return rect;
        }

        /// <summary>
        /// Copies the vector's x and y into the rect's position; width and height stay as they
        /// were.
        /// </summary>
        public static Rect SetXY(this Rect rect, Vector2 size)
        {
            rect.x = size.x;
            rect.y = size.y;
            return rect;
        }

        public static Rect SetXY(this Rect rect, float x, float y)
        {
            rect.x = x;
            rect.y = y;
            return rect;
        }

        public static Vector2 XY(this Rect rect)
        {
            return new Vector2(rect.x, rect.y);
        }

        public static Rect AddX(this Rect rect, float x)
        {
            rect.x += x;
            return rect;
        }
        
        public static Rect AddY(this Rect rect, float y)
        {
            rect.y += y;
            return rect;
        }

        public static Rect AddWidth(this Rect rect, float width)
        {
            rect.width += width;
            return rect;
        }

        public static Rect AddHeight(this Rect rect, float height)
        {
            rect.height += height;
            return rect;
        }

        /// <summary>
        /// Flips a rect between y-down and y-up coordinates inside a parent of the given height, so
        /// the rect's top edge becomes its bottom: y 10 and height 20 in a 100-high parent give y
        /// 70.
        /// </summary>
        public static Rect AsYInverted(this Rect rect, float parentHeight)
        {
            return new Rect(rect.x, rect.y = parentHeight - (rect.y + rect.height), rect.width, rect.height);
        }

        /// <summary>
        /// Same flip as AsYInverted, applied to the copy passed in.
        /// </summary>
        public static Rect InvertY(this Rect rect, float parentHeight)
        {
            rect.y = parentHeight - (rect.y + rect.height);
            return rect;
        }
        #endregion
        
        /// <summary>
        /// NaN fails the &gt;= test, so it maps to 0 along with negatives.
        /// </summary>
        public static float ZeroIfNegative(this float value) =>
            value >= 0 ? value : 0;
        
        public static int ZeroIfNegative(this int value) =>
            value < 0 ? 0 : value;

        /// <summary>
        /// Sets a uniform local scale, which replaces any negative x sign the Turn helpers use for
        /// facing.
        /// </summary>
        public static void Scale(this Transform t, float scale) =>
            t.localScale = new Vector3(scale, scale, scale);

        public static void Position(this Transform t, Vector3 position) =>
            t.position = position;

        public static void LocalPosition(this Transform t, Vector3 position) =>
            t.localPosition = position;
        
        /// <summary>
        /// Changes one axis and keeps the other two; Turn relies on this to flip facing without
        /// touching height.
        /// </summary>
        public static void ScaleX(this Transform t, float scale) => t.localScale = 
            new Vector3(scale, t.localScale.y, t.localScale.z);

        public static void ScaleY(this Transform t, float scale) =>
            t.localScale =new Vector3(t.localScale.x, scale, t.localScale.z);

        public static void Scale(this Transform t, float scaleX, float scaleY) =>
            t.localScale = new Vector3(scaleX, scaleY, t.localScale.z);

        /// <summary>
        /// Throws on an empty string, since str[0] needs at least one character.
        /// </summary>
        public static string LowercaseFristLetter(this string str) =>
            char.ToLowerInvariant(str[0]) + str.Substring(1);
        
        public static string UppercaseFristLetter(this string str) =>
            char.ToUpperInvariant(str[0]) + str.Substring(1);

        /// <summary>
        /// Inserts a space before every uppercase letter except the first character, e.g.
        /// "maxHealth" gives "max Health" and "HPBar" gives "H P Bar"; other characters pass
        /// through unchanged.
        /// </summary>
        public static string NicifyVariableName(this string str)
        {
            var builder = new System.Text.StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
                if (char.IsUpper(str[i]) && i != 0)
                    builder.Append(" ");

                builder.Append(str[i]);
            }

            return builder.ToString();
        }
        
        /// <summary>
        /// Truncates toward zero first, so 4.9 is treated as 4 and returns 4.
        /// </summary>
        public static int NextPowerOfTwo(this float n) => 
            ((int) n).NextPowerOfTwo();

        /// <summary>
        /// Exact powers of two come back unchanged; otherwise the loop counts how many bits n spans
        /// and returns the next power up, e.g. 5 shifts to 2, 1, 0 in three steps and returns 8.
        /// Zero and negatives skip the loop and return 1.
        /// </summary>
        public static int NextPowerOfTwo(this int n)
        {
            int count = 0;

            if (n > 0 && (n & (n - 1)) == 0)
                return n;

            while (n > 0) {
                n >>= 1;
                count += 1;
            }

            return 1 << count;
        }
        
        /// <summary>
        /// Passes the receiver into the delegate and returns whatever it returns, so calls read
        /// left to right in a chain.
        /// </summary>
        public static TResult Then<T, TResult>(this T value, System.Func<T, TResult> func) =>
            func.Invoke(value);

        public static TResult Print<T, TResult>(this T value, System.Func<T, TResult> func) =>
            func.Invoke(value);

        public static TResult Do<T, TResult>(this T value, System.Func<T, TResult> func) =>
            func.Invoke(value);

        public static void Then<T>(this T value, System.Action<T> action) =>
            action.Invoke(value);

        /// <summary>
        /// Overloads taking a Func&lt;T, TParam, T&gt; fit the Rect setters above, e.g.
        /// rect.Then(Extensions.Width, 5f).
        /// </summary>
        public static T Then<T, TParam>(this T value, System.Func<T, TParam, T> action, TParam param) =>
            action.Invoke(value, param);

        /// <summary>
        /// When when is false the delegate is not called and the value passes through unchanged.
        /// </summary>
        public static T Then<T, TParam>(this T value, System.Func<T, TParam, T> action, TParam param, bool when)
        {
            if (when == false)
                return value;

            return action.Invoke(value, param);
        }

        public static T Then<T, TParam1, TParam2>(this T value, System.Func<T, TParam1, TParam2, T> action, TParam1 param1, TParam2 param2) =>
            action.Invoke(value, param1, param2);
        
        public static void To<T>(this T value, System.Action<T> action) =>
            action.Invoke(value);

        public static T Then<T>(this T value, System.Func<T, T> @do, bool @when)
        {
            if (@when)
                @do.Invoke(value);

            return value;
        }

        /// <summary>
        /// A null delegate is skipped; the receiver is returned so calls can be chained.
        /// </summary>
        public static T Do<T>(this T self, System.Action<T> apply)
        {
            if (apply != null)
                apply(self);

            return self;
        }
        
        public static T With<T>(this T self, System.Action<T> @set)
        {
            @set(self);
            return self;
        }

        /// <summary>
        /// The condition delegate is invoked on every call, before the null check on apply.
        /// </summary>
        public static T With<T>(this T self, System.Action<T> apply, System.Func<bool> when)
        {
            if (when() && apply != null)
                apply(self);

            return self;
        }

        public static T With<T>(this T self, System.Action<T> apply, bool when)
        {
            if (when && apply != null)
                apply(self);

            return self;
        }

        /// <summary>
        /// A null flag counts as false.
        /// </summary>
        public static T With<T>(this T self, System.Action<T> apply, bool? when)
        {
            if (when.HasValue && when.Value && apply != null)
                apply(self);

            return self;
        }

        public static T Make<T>(this T self, System.Action<T> @set)
        {
            @set(self);
            return self;
        }

        public static T Make<T>(this T self, System.Action<T> apply, System.Func<bool> when)
        {
            if (when() && apply != null)
                apply(self);

            return self;
        }
        
        /// <summary>
        /// The predicate receives the receiver itself, so the decision can depend on its current
        /// state.
        /// </summary>
        public static T Make<T>(this T self, System.Action<T> apply, System.Func<T, bool> when)
        {
            if (when(self) && apply != null)
                apply(self);

            return self;
        }

        public static T Make<T>(this T self, System.Action<T> apply, bool when)
        {
            if (when && apply != null)
                apply(self);

            return self;
        }

        public static T Do<T>(this T self, System.Action<T> apply, bool when)
        {
            if (when && apply != null)
                apply(self);

            return self;
        }

        public static T Do<T>(this T self, System.Action<T> apply, System.Func<T, bool> when)
        {
            if (when(self) && apply != null)
                apply(self);

            return self;
        }
        
        /// <summary>
        /// Caches the lookup in the caller's field: a live cached component is returned as is, then
        /// one already on the same GameObject, and only then a new one is added. Unity's bool
        /// conversion treats destroyed components as missing, so a destroyed cache gets refreshed.
        /// </summary>
        public static T GetOrAddComponent<T>(this Behaviour behaviour, ref T component) where T : Component
        {
            if (component)
                return component;

            component = behaviour.GetComponent<T>();

            if (component)
                return component;

            component = behaviour.gameObject.AddComponent<T>();
            return component;
        }

        /// <summary>
        /// Compares by layer index; NameToLayer gives -1 for an unknown name, which matches no
        /// GameObject layer.
        /// </summary>
        public static bool IsOfLayer(this Collider2D collider, string layer)
        {
            return collider.gameObject.layer == LayerMask.NameToLayer(layer);
        }

        /// <summary>
        /// True when the collider's layer bit is already set in the mask, because OR-ing it in then
        /// leaves the mask unchanged.
        /// </summary>
        public static bool IsOfLayer(this Collider2D collider, LayerMask mask)
        {
            return mask == (mask | (1 << collider.gameObject.layer));
        }

        /// <summary>
        /// With the true argument, GetComponentsInChildren also returns the parent's own transform
        /// and inactive descendants.
        /// </summary>
        public static void SetLayer(this GameObject parent, string layer, bool includeChildren = false)
        {
            int layerAsInt = LayerMask.NameToLayer(layer);

            parent.layer = layerAsInt;

            if (includeChildren)
                foreach (Transform trans in parent.transform.GetComponentsInChildren<Transform>(true))
                    trans.gameObject.layer = LayerMask.NameToLayer(layer);
        }

        /// <summary>
        /// Every SpriteRenderer on the parent or below, inactive ones included, gets the same
        /// order.
        /// </summary>
        public static void SetSortingOrderForChildren(this GameObject parent, int order)
        {
            foreach (SpriteRenderer spriteRenderer in parent.transform.GetComponentsInChildren<SpriteRenderer>(true))
                spriteRenderer.sortingOrder = order;
        }

        /// <summary>
        /// Only calls SetActive when the object is not active itself; an inactive parent can still
        /// keep it hidden. Expects a non-null behaviour.
        /// </summary>
        public static MonoBehaviour ActivateGameObject(this MonoBehaviour behaviour)
        {
            if (!behaviour.gameObject.activeSelf)
                behaviour.gameObject.SetActive(true);

            return behaviour;
        }

        public static T ActivateGameObject<T>(this T component) where T : UnityEngine.Component
        {
            if (!component.gameObject.activeSelf)
                component.gameObject.SetActive(true);

            return component;
        }

        /// <summary>
        /// Null, including a destroyed Unity object, is returned unchanged.
        /// </summary>
        public static T DeactivateGameObject<T>(this T component) where T : UnityEngine.Component
        {
            if (component != null && component.gameObject.activeSelf)
                component.gameObject.SetActive(false);

            return component;
        }

        public static MonoBehaviour DeactivateGameObject(this MonoBehaviour behaviour)
        {
            if (behaviour != null && behaviour.gameObject.activeSelf)
                behaviour.gameObject.SetActive(false);

            return behaviour;
        }
        
        /// <summary>
        /// Same behaviour as DeactivateGameObject, typed for any Behaviour.
        /// </summary>
        public static Behaviour SafeDeactivateGameObject(this Behaviour behaviour)
        {
            if (behaviour == null || !behaviour.gameObject.activeSelf)
                return behaviour;

            behaviour.gameObject.SetActive(false);
            return behaviour;
        }
        
        /// <summary>
        /// Null is returned unchanged instead of throwing.
        /// </summary>
        public static Behaviour SafeActivateGameObject(this Behaviour behaviour)
        {
            if (behaviour == null)
                return behaviour;
            
            if (!behaviour.gameObject.activeSelf)
                behaviour.gameObject.SetActive(true);

            return behaviour;
        }

        public static void Destroy(this MonoBehaviour behaviour) =>
            Object.Destroy(behaviour.gameObject);

        /// <summary>
        /// The Equals(null) check catches Unity objects that are destroyed but still referenced,
        /// which a plain null test on object does not.
        /// </summary>
        public static bool Destroyed(this object obj) => 
            obj == null || obj.Equals(null);
        
        /// <summary>
        /// Object.Destroy is deferred to the end of the frame, so destroying children while
        /// iterating the transform does not disturb the loop; the children still exist until then.
        /// </summary>
        public static void Clear(this GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                Object.Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Refills the shared six-plane buffer on every call, then tests the renderer's world
        /// bounds against the camera frustum.
        /// </summary>
        public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
        {
            GeometryUtility.CalculateFrustumPlanes(camera, _planesBuffer);
            return GeometryUtility.TestPlanesAABB(_planesBuffer, renderer.bounds);
        }
        
        public static bool InFrontOfPlayer(this Transform transform) => 
            transform.InFrontOf(Game.Hero.transform);

        /// <summary>
        /// Mathf.Sign returns 1 for zero, so an equal x counts as in front.
        /// </summary>
        public static bool InFrontOf(this Transform transform, Transform other) => 
            Mathf.Sign(transform.position.x - other.position.x) > 0;

        /// <summary>
        /// Facing is the sign of localScale.x, -1 or 1. With toPlayer true the result is -1 when
        /// the hero has a larger x and 1 otherwise; with toPlayer false the signs swap. E.g. an
        /// object at x 2 with localScale.x 3, turning toward a hero at x 5, ends at -3.
        /// </summary>
        public static void Turn(this Transform transform, bool toPlayer)
        {
            int TurnDirection()
            {
                if (toPlayer && PlayerIsInFront())
                    return Forward();

                if (toPlayer && transform.InFrontOfPlayer())
                    return Back();

                if (FromPlayer() && PlayerIsInFront())
                    return Back();

                if (FromPlayer())
                {
                    transform.InFrontOfPlayer();
                    return Forward();
                }

                int Back() => 1;
                int Forward() => -1;
                bool PlayerIsInFront() => !transform.InFrontOfPlayer();
                bool FromPlayer() => !toPlayer;

                return Forward();
            }

            int direction = TurnDirection();

            transform.ScaleX(Mathf.Abs(transform.localScale.x) * direction);
        }

        /// <summary>
        /// direction is used as a multiplier on the absolute width, so values other than 1 or -1
        /// also resize, e.g. 2 doubles it.
        /// </summary>
        public static Transform Turn(this Transform transform, int direction)
        {
            transform.ScaleX(direction * Mathf.Abs(transform.localScale.x));
            return transform;
        }

        /// <summary>
        /// Parsing ignores case; an unknown name throws.
        /// </summary>
        public static T AsEnum<T>(this string value) => (T) System.Enum.Parse(typeof(T), value, true);

        public static Vector2 XY(this Vector3 vector3) => 
            new Vector2(vector3.x, vector3.y);

        public static Vector3 AddZ(this Vector2 vector2, float z = 0f) =>
            new Vector3(vector2.x, vector2.y, z);

        /// <summary>
        /// Looks for any collider on the Floor layer within 6 units and returns the closest point
        /// on it; with none found it logs an error and returns the current position.
        /// </summary>
        public static Vector3 NearestFloorPosition(this Transform transform)
        {
            const float testRadius = 6f;

            var floorLayerMask = LayerMask.GetMask("Floor");
            Collider2D floorCollider = Physics2D.OverlapCircle(transform.position, testRadius, floorLayerMask);

            if (!floorCollider)
            {
                Debug.LogError("No floor found.", transform.gameObject);
                return transform.position;
            }
            
            return floorCollider.ClosestPoint(transform.position);
        }

        /// <summary>
        /// Keeps x and z and takes y from the Floor component, asking for the loot height above
        /// when pos.y is below the floor's HeroY and below otherwise.
        /// </summary>
        public static Vector3 NearestFloorPosition(this Vector3 pos)
        {
            const float testRadius = 6f;

            var floorLayerMask = LayerMask.GetMask("Floor");
            Collider2D floorCollider = Physics2D.OverlapCircle(pos, testRadius, floorLayerMask);

            if (!floorCollider)
            {
                Debug.LogError("No floor found.");
                return pos;
            }

            var floor = floorCollider.GetComponent<global::View.Controllers.Locations.Floor>();
            bool isLootAbove = floor.HeroY - pos.y > 0;
            return new Vector3(pos.x, floor.GetLootY(isLootAbove), pos.z);
        }

        /// <summary>
        /// Reused by IsVisibleFrom so frustum tests do not allocate a new array each call.
        /// </summary>
        private static readonly Plane[] _planesBuffer = new Plane[6];
        private static readonly int FloorLayerMask = LayerMask.GetMask("Floor");

        /// <summary>
        /// Rethrows a failed cast with a message naming the expected type and the actual type, or
        /// "null".
        /// </summary>
        public static T CastTo<T>(this object o)
        {
            try
            {
                return (T) o;
            }
            catch (System.InvalidCastException)
            {
                throw new System.InvalidCastException($"Specified cast is not valid.\nExpected {typeof(T)}, found {o?.GetType().ToString() ?? "null"}.");
            }
        }
        /// <summary>
        /// Accepts a GameObject or any Component on one; any other Unity object throws
        /// NotSupportedException.
        /// </summary>
        public static T AddComponent<T>(this Object uo) where T : Component
        {
            if (uo is GameObject gameobject)
                return gameobject.AddComponent<T>();
            
            if (uo is Component component)
                return component.gameObject.AddComponent<T>();
            
            throw new System.NotSupportedException();
        }
    }
}
