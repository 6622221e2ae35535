/*
 * Keeps a sprite shadow matched to ShadowedObject every LateUpdate, in edit mode as well. It
 * copies the sprite and sorting, tilts the shadow on X while keeping the object's Z rotation, and
 * scales and fades the shadow by how far the object sits above it on Y. Optionally, the shadow
 * also follows the object's X position.
 */
using UnityEngine;

namespace CodeBase.View.Fx
{
  [ExecuteAlways]
  [RequireComponent(typeof(SpriteRenderer))]
  public class SimpleShadow : MonoBehaviour
  {
    public float ShadowXRotation = 65f;
    public float ShadowScale = 0.9f;
    public float LightFov = 0.4f;
    public float LightY = 20f;
    public float Alpha = 0.5f;

    public bool FollowX = true;
    public SpriteRenderer ShadowedObject;

    private SpriteRenderer _shadowRenderer;

    private void Awake()
    {
      _shadowRenderer = GetComponent<SpriteRenderer>();
    }

    private void LateUpdate()
    {
      // Nothing is updated until a target is assigned.
      if (ShadowedObject == null)
        return;

      CopySortingLayer();

      Transform objTransform = ShadowedObject.transform;

      CopyRotation(objTransform.rotation);
      transform.localScale = CopyScale(objTransform);
      SetShadowAlpha(objTransform);
      if (FollowX)
        FollowXObject(objTransform);
    }

    private void FollowXObject(Transform objTransform)
    {
      Vector3 newPos = transform.position;
      newPos.x = objTransform.position.x;
      transform.position = newPos;
    }

    private void SetShadowAlpha(Transform objTransform)
    {
      Color color = _shadowRenderer.color;
      float distance = objTransform.position.y - transform.position.y;
      // Example: Alpha 0.5, LightY 20 and a height of 10 give 0.5 - 0.125 = 0.375. At a height
      // equal to LightY, the alpha is half of Alpha.
      color.a = Alpha - (((distance / LightY) * Alpha) / 2f);
      _shadowRenderer.color = color;
    }

    private Vector3 CopyScale(Transform objTransform)
    {
      Vector3 scale = objTransform.lossyScale;
      Vector3 parentScale = transform.parent.lossyScale;
      float distanceScale = DistanceScale(objTransform);
      // The object's world scale divided by the parent's world scale gives the local scale that
      // reproduces it, which is then multiplied by ShadowScale and the distance factor. The shadow
      // needs a parent.
      return Divide(scale, parentScale) * (ShadowScale * distanceScale);
    }

    private float DistanceScale(Transform objTransform)
    {
      float distance = objTransform.position.y - transform.position.y;
      // The ratio reduces to LightY / (LightY - distance), so LightFov cancels out. LightY 20 with
      // a height of 10 gives a factor of 2. The distance must stay below LightY for the scale to
      // be positive and finite.
      return DistanceSize(0f) / DistanceSize(distance);
    }

    private void CopyRotation(Quaternion rotation)
    {
      float z = rotation.eulerAngles.z;
      transform.rotation = Quaternion.Euler(ShadowXRotation, 0f, z);
    }

    private void CopySortingLayer()
    {
      _shadowRenderer.sprite = ShadowedObject.sprite;
      _shadowRenderer.sortingLayerName = ShadowedObject.sortingLayerName;
      // Subtracting 10000 draws the shadow behind the object on the same sorting layer.
      _shadowRenderer.sortingOrder = ShadowedObject.sortingOrder - 10000;
    }

    private float DistanceSize(float distance)
    {
      return 2f * Mathf.Tan(LightFov) * (LightY - distance);
    }

    private static Vector3 Divide(Vector3 a, Vector3 b)
    {
      return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }
  }
}
