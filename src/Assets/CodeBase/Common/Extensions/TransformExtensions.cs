/*
 * Extension helpers for placing, sizing and orienting UI RectTransforms and ordinary Transforms.
 * The corner and pivot setters turn a target corner into the pivot's localPosition by adding or
 * subtracting pivot-weighted fractions of rect.width and rect.height, and they keep the current
 * local z. SetSize changes offsetMin and offsetMax so that the size change is shared around the
 * pivot, and SetWidth and SetHeight pass through it. The screen helpers read Camera.main,
 * Screen.height, GameplayConstants.ScreenRect or Game.Camera.UICamera. Most Transform and
 * Component helpers return their receiver so calls can be chained.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.Common.Extensions
{
    public static class TransformExtensions
    {
        public static void SetDefaultScale(this RectTransform trans)
        {
	        trans.localScale = new Vector3(1, 1, 1);
        }
        /// <summary>
        /// Uses the same normalized point for the pivot and both anchors. For example, (0.5, 0.5)
        /// centres the pivot and collapses the anchors to the parent's centre, so the rect is not
        /// stretched.
        /// </summary>
        public static void SetPivotAndAnchors(this RectTransform trans, Vector2 aVec)
        {
	        trans.pivot = aVec;
	        trans.anchorMin = aVec;
	        trans.anchorMax = aVec;
        }
        public static Vector2 GetSize(this RectTransform trans)
        {
	        return trans.rect.size;
        }
        public static Vector2 GetPivotCoords(this RectTransform trans)
        {
	        // Adds pivot.x of the width to the world x and subtracts pivot.y of the height from
	        // the world y. For example, position (100, 200), pivot (0.5, 0.5) and size 40x20 give
	        // (120, 190).
	        return new Vector2(trans.position.x + trans.pivot.x * trans.rect.width, trans.position.y - trans.pivot.y * trans.rect.height);
        }
        public static Vector2 GetCenter(this RectTransform trans)
        {
	        // Uses a fixed 0.5 no matter what the pivot is. For example, position (100, 200) and
	        // size 40x20 give (120, 190).
	        return new Vector2(trans.position.x + 0.5f * trans.rect.width, trans.position.y - 0.5f * trans.rect.height);
        }
        public static Vector2 GetLocalCenter(this RectTransform trans)
        {
	        // Depends only on the rect size and not on the position: a 40x20 rect gives (20, -10).
	        return new Vector2(0.5f * trans.rect.width, -0.5f * trans.rect.height);
        }
        public static RectTransform SetLocalCenter(this RectTransform trans, Vector2 centerPos)
        {
            // Applies the inverse of the GetLocalCenter offset. For example, centre (50, -20) on a
            // 40x20 rect gives anchoredPosition (30, -10). It returns trans so calls can be
            // chained.
            float x = centerPos.x - 0.5f * trans.rect.width;
            float y = centerPos.y + 0.5f * trans.rect.height;
	        trans.anchoredPosition = new Vector2(x, y);
	        return trans;
        }
        public static float GetWidth(this RectTransform trans)
        {
	        return trans.rect.width;
        }
        public static float GetHeight(this RectTransform trans)
        {
	        return trans.rect.height;
        }
        public static Vector3 GetRightTopPosition(this RectTransform trans)
        {
	        // Gives the offset from the pivot to the top-right corner in local units, with z taken
	        // from localPosition. For example, pivot (0.5, 0.5) and size 100x50 give (50, 25, z).
	        return new Vector3((1 - trans.pivot.x) * trans.rect.width, (1 - trans.pivot.y) * trans.rect.height, trans.localPosition.z);
        }
        public static void SetPositionOfPivot(this RectTransform trans, Vector2 newPos)
        {
	        // localPosition is where the pivot sits, so the point is assigned directly and only z
	        // is kept.
	        trans.localPosition = new Vector3(newPos.x, newPos.y, trans.localPosition.z);
        }
        public static void SetPositionOfPivot(this RectTransform trans, float x, float y)
        {
	        trans.localPosition = new Vector3(x, y, trans.localPosition.z);
        }
        public static void SetLeftBottomPosition(this RectTransform trans, Vector2 newPos)
        {
	        // Shifts up and right by the pivot's share of the size so that the bottom-left corner
	        // lands on newPos. For example, pivot (0.5, 0.5), size 100x50 and newPos (0, 0) give
	        // localPosition (50, 25).
	        trans.localPosition = new Vector3(newPos.x + trans.pivot.x * trans.rect.width, newPos.y + trans.pivot.y * trans.rect.height, trans.localPosition.z);
        }
        public static void SetLeftBottomPosition(this RectTransform trans, float x, float y)
        {
	        trans.localPosition = new Vector3(x + trans.pivot.x * trans.rect.width, y + trans.pivot.y * trans.rect.height, trans.localPosition.z);
        }
        public static void SetLeftTopPosition(this RectTransform trans, Vector2 newPos)
        {
	        // x works as in the bottom-left setter, but y subtracts the distance from the pivot to
	        // the top edge. For example, pivot y 0.25 and height 40 move the pivot 30 below
	        // newPos.y.
	        trans.localPosition = new Vector3(newPos.x + trans.pivot.x * trans.rect.width, newPos.y - (1 - trans.pivot.y) * trans.rect.height, trans.localPosition.z);
        }
        public static void SetLeftTopPosition(this RectTransform trans, float x, float y)
        {
	        trans.localPosition = new Vector3(x + trans.pivot.x * trans.rect.width, y - (1 - trans.pivot.y) * trans.rect.height, trans.localPosition.z);
        }
        public static void SetRightBottomPosition(this RectTransform trans, Vector2 newPos)
        {
	        // x subtracts the distance from the pivot to the right edge, and y adds the distance
	        // from the pivot to the bottom edge.
	        trans.localPosition = new Vector3(newPos.x - (1 - trans.pivot.x) * trans.rect.width, newPos.y + trans.pivot.y * trans.rect.height, trans.localPosition.z);
        }
        public static void SetRightTopPosition(this RectTransform trans, Vector2 newPos)
        {
	        // For example, pivot (0.5, 0.5), size 100x50 and newPos (0, 0) give localPosition
	        // (-50, -25).
	        trans.localPosition = new Vector3(newPos.x - (1 - trans.pivot.x) * trans.rect.width, newPos.y - (1 - trans.pivot.y) * trans.rect.height, trans.localPosition.z);
        }
        public static void SetRightTopPosition(this RectTransform trans, float x, float y)
        {
	        trans.localPosition = new Vector3(x - (1 - trans.pivot.x) * trans.rect.width, y - (1 - trans.pivot.y) * trans.rect.height, trans.localPosition.z);
        }
        public static void SetSize(this RectTransform trans, Vector2 newSize)
        {
	        // Shares the size difference around the pivot so that the pivot stays still. For
	        // example, width 100 to 140 with pivot x 0.25 lowers offsetMin.x by 10 and raises
	        // offsetMax.x by 30. Working through the offsets lets it handle stretched anchors as
	        // well as point anchors.
	        Vector2 oldSize = trans.rect.size;
	        Vector2 deltaSize = newSize - oldSize;
	        trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
	        trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
        }
        public static void SetWidth(this RectTransform trans, float newSize)
        {
	        // Keeps the current height by passing it back unchanged to SetSize.
	        SetSize(trans, new Vector2(newSize, trans.rect.size.y));
        }
        public static void SetHeight(this RectTransform trans, float newSize)
        {
	        SetSize(trans, new Vector2(trans.rect.size.x, newSize));
        }
        
        public static Rect ToScreenRect( this RectTransform rectTransform)
        {
	        // Depends on Camera.main being present.
	        return ToScreenRect(rectTransform, Camera.main);
        }

        public static Rect ToScreenRect( this RectTransform rectTransform, Camera camera)
        {
	        // Projects only the x and y of the world position, so z is passed as 0. Then it flips
	        // y against GameplayConstants.ScreenRect.height so the origin is at the top.
	        Vector3 screenPos = camera.WorldToScreenPoint( new Vector2(rectTransform.position.x, rectTransform.position.y));
	        screenPos = new Vector3(screenPos.x, GameplayConstants.ScreenRect.height - screenPos.y, screenPos.z);
	        // The rect size is not projected through the camera: it is the local width and height
	        // multiplied by 100.
	        return new Rect(screenPos.x, screenPos.y, rectTransform.rect.width * 100, rectTransform.rect.height * 100);
        }

        public static Vector3 InvertY(this Vector3 vec)
        {
	        // Flips y against Screen.height. The z of the result is 0 because only x and y are
	        // passed.
	        return new Vector3(vec.x, Screen.height - vec.y);

        }
        
        public static Vector2 InvertY(this Vector2 vec)
        {
	        return new Vector2(vec.x, Screen.height - vec.y);

        }
        
        public static void SetUnityZAndScale(this Transform trans)
        {
	        // Resets the scale to 1 and forces the local z to 1, keeping the local x and y.
	        trans.localScale = new Vector3(1, 1 ,1);
	        trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, 1);
        }

        public static void ResetToLocalZero(this Transform trans)
        {
	        trans.localPosition = new Vector3(0, 0, 0);
        }
        
        public static float LeftWorldX(this ILayoutElement layoutElement, RectTransform rectTransform)
        {
	        // Uses the layout's preferredWidth divided by 100 instead of rect.width. For example,
	        // x 5, pivot x 0.5 and preferredWidth 200 give 4.
	        return rectTransform.position.x - (rectTransform.pivot.x * layoutElement.preferredWidth / 100f);
        }
        
        public static Vector2 MousePos(this RectTransform trans)
        {
	        // The result is the mouse position in trans's local space, measured from its pivot,
	        // using the UI camera.
	        RectTransformUtility.ScreenPointToLocalPointInRectangle( trans, Input.mousePosition, Game.Camera.UICamera, out var pos);
	        return pos;
        }

        /// <summary>
        /// This helper and the other X and Y helpers below replace or offset a single axis through
        /// the VectorExtensions copies. They then return the transform so calls can be chained.
        /// </summary>
        public static Transform WorldX(this Transform transform, float x)
        {
	        transform.position = transform.position.X(x);
	        return transform;
        }

        public static Transform AddWorldX(this Transform transform, float x)
        {
	        transform.position = transform.position.AddX(x);
	        return transform;
        }

        public static Transform LocalX(this Transform transform, float x)
        {
	        transform.localPosition = transform.localPosition.X(x);
	        return transform;
        }

        public static Transform AddLocalX(this Transform transform, float x)
        {
	        transform.localPosition = transform.localPosition.AddX(x);
	        return transform;
        }

        public static Transform WorldY(this Transform transform, float y)
        {
	        transform.position = transform.position.Y(y);
	        return transform;
        }

        public static Transform AddWorldY(this Transform transform, float y)
        {
	        transform.position = transform.position.AddY(y);
	        return transform;
        }

        public static Transform LocalY(this Transform transform, float y)
        {
	        transform.localPosition = transform.localPosition.Y(y);
	        return transform;
        }

        public static Transform AddLocalY(this Transform transform, float y)
        {
	        transform.localPosition = transform.localPosition.AddY(y);
	        return transform;
        }

        public static Transform SetWorldXYPreserveZ(this Transform transform, Vector3 position)
        {
	        // Takes x and y from position and keeps this transform's current world z.
	        transform.position = new Vector3(position.x, position.y, transform.position.z);
	        return transform;
        }

        /// <summary>
        /// This generic helper and the ones below return the component as its own type T, so a
        /// chain keeps its concrete type.
        /// </summary>
        public static T LocalPosition<T>(this T comp, Vector3 pos) where T : Component
        {
	        comp.transform.localPosition = pos;
	        return comp;
        }

        public static T SetWorldPosition<T>(this T comp, Vector3 pos) where T : Component
        {
	        comp.transform.position = pos;
	        return comp;
        }

        public static T Scale<T>(this T comp, Vector3 scale) where T : Component
        {
	        comp.transform.localScale = scale;
	        return comp;
        }

        public static T Rotation<T>(this T comp, Quaternion rotation) where T : Component
        {
	        comp.transform.rotation = rotation;
	        return comp;
        }

        public static T LookAt<T>(this T comp, Vector3 position) where T : Component
        {
	        // Builds a 2D rotation about z that turns the local x-axis toward the target. For
	        // example, a target straight above gives atan2(1, 0) = 90 degrees.
	        var direction = position - comp.transform.position;
	        var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
	        comp.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	        return comp;
        }

        public static Quaternion LookAtRotation<T>(this T comp, Vector3 position) where T : Component
        {
	        var direction = position - comp.transform.position;
	        // Computes the same angle as LookAt but returns the rotation without applying it.
	        return Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, Vector3.forward);
        }

        public static T ScaleX<T>(this T comp, float scale) where T : Component
        {
	        // Passes the component's transform to Extensions.ScaleX and returns the component
	        // itself.
	        Extensions.ScaleX(comp.transform, scale);
	        return comp;
        }

        public static T ScaleY<T>(this T comp, float scale) where T : Component
        {
	        Extensions.ScaleY(comp.transform, scale);
	        return comp;
        }
    }
}
