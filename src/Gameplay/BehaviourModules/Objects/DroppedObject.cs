/*
 * Throws an object along a short Bezier curve onto the nearest floor and activates it on landing.
 * Drop picks a random horizontal distance and gets the landing height from a Floor found by an
 * overlap circle. It then tweens along a four-point path. OnDropped calls Activate on a sibling
 * IActivatable, if one exists.
 */
using View.Controllers.Locations;
using UnityEngine;
using Gameplay.BehaviourModules.Objects.Bombs;

namespace Gameplay.BehaviourModules.Objects
{
  public class DroppedObject : Assets.CodeBase.View.Controllers.ControllerBase
  {
    public float DropTime = 0.3f;
    public float MinDropDistance = 0.5f;
    public float MaxDropDistance = 1.5f;
    public Transform Bottom;

    private Vector2 _positionOnGround;
    private int _floorLayerMask;
    private IActivatable _activatable;

    protected override void OnAwake()
    {
      base.OnAwake();
      _floorLayerMask = LayerMask.GetMask("Floor");
      _activatable = GetComponent<IActivatable>();
    }
    
    public void Drop(float horizontalDirection)
    {
      // horizontalDirection scales the distance, so its sign picks the side. For example, a
      // distance of 1.0 with direction -1 moves the landing point 1 unit left.
      var dropDist = Random.Range(MinDropDistance, MaxDropDistance);
      var dropOffset = new Vector3(dropDist * horizontalDirection, 0.5f, 0);
      var initialPos = transform.position;
      initialPos.z = -1f;
      var dropTarget = initialPos;
      // Only y is replaced with the floor's loot height, so x still needs the offset added on the
      // next line.
      var position = PositionOnGround(initialPos);
      position.x += dropOffset.x;
      var midPos = new Vector3(position.x, dropTarget.y, initialPos.z);
      var apexPos = new Vector3(position.x, initialPos.y + dropOffset.y, 1f);

      LTBezierPath path = new LTBezierPath(new Vector3[]
      {
        dropTarget,
        midPos,
        apexPos,
        position
      });

      LeanTween.move(gameObject, path.pts, DropTime)
        .setEase(LeanTweenType.easeInQuad)
        .setOnComplete(OnDropped);
    }

    private void OnDropped()
    {
      _activatable?.Activate();
    }

    private Vector3 PositionOnGround(Vector3 pos)
    {
      var result = pos;
      var floorCollider = Physics2D.OverlapCircle(result, 6f, _floorLayerMask);

      if (!floorCollider)
      {
        // If no floor is within 6 units, the object lands at its current height.
        Debug.LogError("No floor found.", this);
        return result;
      }

      var floor = floorCollider.GetComponent<Floor>();
      // The object counts as on ground when its Bottom is below the floor's HeroY, and that flag
      // picks which loot height the floor returns. bottomOffset places Bottom, not the pivot, at
      // that height.
      var isOnGround = floor.HeroY - Bottom.position.y > 0;
      var bottomOffset = transform.position.y - Bottom.position.y;
      result.y = floor.GetLootY(isOnGround) + bottomOffset;
      return result;
    }
  }
}
