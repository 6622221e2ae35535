/*
 * Stretches a lightning sprite between an origin transform and an affectable target every frame.
 * Follow must be called to set both ends. Update skips while IsDestroyedOrNull holds for the
 * origin. Once the target dies or loses its appearance, the last known target position is kept, so
 * the bolt stays pinned there.
 */
using Common.Extensions;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Bouncing
{
  [RequireComponent(typeof(SpriteRenderer))]
  public class OrbLightning : MonoBehaviour
  {
    public Transform Origin;
    public Transform Target;
    public SpriteRenderer SpriteRenderer;
    
    private Transform OriginFollow;
    private Assets.CodeBase.Gameplay.Mechanics.IAffectable TargetFollow;
    private Vector2 _lastTargetPosition;
    private const float InitialAngle = 90f;

    public void Follow(Transform from, Assets.CodeBase.Gameplay.Mechanics.IAffectable target)
    {
      OriginFollow = from;
      TargetFollow = target;
      _lastTargetPosition = target.Appearance.transform.position;
    }
      
    private void Place(Vector2 worldFrom, Vector2 worldTo)
    {
      Vector2 buff = Vector2.Lerp(worldFrom, worldTo, 0.5f);
      transform.position = buff;
      Origin.position = worldFrom;
      Target.position = worldTo;
      PlaceSprite(worldFrom, worldTo);
    }
    
    /// <summary>
    /// Scales the length to the distance and turns the sprite's local y axis along the line. From
    /// (0,0) to (0,2) with sprite height 1, the y scale is 2 and the rotation is -90 - 90 = -180
    /// degrees.
    /// </summary>
    private void PlaceSprite(Vector2 worldFrom, Vector2 worldTo)
    {
      if (SpriteRenderer.sprite == null)
      {
        return;
      }
      
      var direction = worldFrom - worldTo;
      float mag = direction.magnitude;
      transform.localScale = new Vector3(0.5f, mag / SpriteHeight, 1f);
      float radAngle = 180f / Mathf.PI * Mathf.Atan2(direction.y, direction.x);
      float dAngle = radAngle - InitialAngle;
      var newRotation = Quaternion.Euler(0, 0, dAngle);
      transform.rotation = newRotation;
    }

    private float SpriteHeight => SpriteRenderer.sprite.bounds.size.y;

    private void Update()
    {
      if (OriginFollow.IsDestroyedOrNull())
      {
        return;
      }

      if (!TargetFollow.IsDead && !TargetFollow.Appearance.IsDestroyedOrNull())
      { 
        _lastTargetPosition = TargetFollow.Appearance.transform.position;
      }
      Place(OriginFollow.position, _lastTargetPosition);
    }
  }
}
