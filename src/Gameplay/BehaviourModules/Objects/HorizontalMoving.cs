/*
 * Moves the object sideways each frame at Speed, in the direction given by the sign of its x
 * scale. It destroys the object once it has travelled MaxDistance from its starting x, or when a
 * raycast ahead hits a camera boundary. A MaxDistance below float.Epsilon turns off the distance
 * limit, and IgnoreBoundaries turns off the boundary check.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.BehaviourModules.Objects
{
  public class HorizontalMoving : MonoBehaviour
  {
    public float Speed = 8.5f;
    public float MaxDistance;
    [FormerlySerializedAs("Lenght")] public float Length;
    public bool IgnoreBoundaries;

    private float _startPositionX;
    private int _boundaryLayerMask;
    private RaycastHit _raycastHit;

    private void Awake()
    {
      _startPositionX = transform.position.x;
      _boundaryLayerMask = 1 << LayerMask.NameToLayer("CameraBoundaries");
    }

    private void Update()
    {
      transform.position += Vector3.right * (Speed * Time.deltaTime * DirectionX());
      CheckMaxDistance();
      CheckBoundary();
    }
    
    private float DirectionX()
    {
      return Mathf.Sign(transform.localScale.x);
    }

    private void CheckBoundary()
    {
      if (IgnoreBoundaries)
        return;
      
      // The 3D ray reaches half of Length ahead of the object's position, so the object is
      // destroyed when that leading point meets a boundary.
      if (Physics.Raycast(transform.position, Vector3.right * DirectionX(), out _raycastHit, Length / 2, _boundaryLayerMask))
      {
        Disappear();
      }
    }

    private void CheckMaxDistance()
    {
      if (MaxDistance < float.Epsilon)
        return;
      
      if (Mathf.Abs(transform.position.x - _startPositionX) >= MaxDistance)
      {
        Disappear();
      }
    }

    private void Disappear()
    {
      Destroy(gameObject);
    }
  }
}
