/*
 * Moves a circular body in a straight line each physics step and reflects it off colliders on
 * RedirectLayer. Launch sets the velocity. Movement circle-casts the step about to be taken and,
 * on a hit, places the body on the reflected path with the leftover distance. The velocity then
 * turns to the new direction at the same Speed.
 */
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Bouncing
{
  public class BouncingProjectileMovement : MonoBehaviour
  {
    public float Speed = 1;
    private Vector2 _currentSpeed;
    public LayerMask RedirectLayer;
    public float Radius = 1;
    public Vector2 LaunchOnAwakeDirection = new Vector2(1, -1);
    public bool LaunchOnAwake;
    private readonly RaycastHit2D[] _resultHits = new RaycastHit2D[1];

    private void Start()
    {
      if (LaunchOnAwake)
        Launch(LaunchOnAwakeDirection);
    }

    /// <summary>
    /// The direction is normalised, so only its angle matters; a zero vector gives zero velocity
    /// and the body stays still.
    /// </summary>
    public void Launch(Vector2 direction) => 
      _currentSpeed = direction.normalized * Speed;

    private void FixedUpdate()
    {
      Movement();
    }

    private void Movement()
    {
      Vector3 previousPosition = transform.position;
      Vector2 nextPosition = ThisFrameMove(previousPosition);
      Vector2 nextStep = nextPosition - (Vector2) previousPosition;
      float nextStepLength = nextStep.magnitude;

      // Only the first hit is kept (buffer of one), so at most one bounce is resolved per step.
      int hits = Physics2D.CircleCastNonAlloc(previousPosition, Radius, nextStep, _resultHits, nextStepLength, RedirectLayer.value);
      
      if (hits > 0)
      {
        RaycastHit2D hit = _resultHits[0];
        // Moves from the contact point out along the surface normal by Radius, approximating where
        // the circle's centre sits when it touches the surface.
        Vector2 hitPoint = hit.point + hit.normal * Radius;
        Vector2 spareMoveDirection = Vector2.Reflect(nextStep, hit.normal).normalized;
        float traveledDistanceToHit = (hitPoint - (Vector2)transform.position).magnitude;
        // Spends the rest of the step along the reflected direction; for example, a step of 0.5
        // with 0.2 covered before contact leaves 0.3 after the bounce. That remaining part is not
        // cast again.
        Vector2 afterBounceFrameEnding = hitPoint + spareMoveDirection * (nextStepLength - traveledDistanceToHit);
        
        transform.position = afterBounceFrameEnding;
        _currentSpeed = spareMoveDirection * Speed;
      }
      else
        transform.position = nextPosition;
    }

    private Vector2 ThisFrameMove(Vector2 position) => 
      position + _currentSpeed * Time.fixedDeltaTime;

    private void OnDrawGizmos() => 
      Gizmos.DrawWireSphere(transform.position, Radius);

    public void Test() =>
      Launch(new Vector2(-1, -1));
  }
}
