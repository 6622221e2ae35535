/*
 * Base for objects thrown at a target with a target scale, speed and ease. The Transform overload
 * takes the target's position and absolute world scale, so a mirrored target does not flip the
 * thrown object. SetProducer stores a producer for subclasses to pass on, as GroundDagger does
 * with its effect emitter.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.Common.Behaviours;
using UnityEngine;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public abstract class ThrowableObject : MonoBehaviour, ISetProducer
  {
    protected IAffectable OverridenProducer;
    
    public abstract void Throw(
      Vector2 target, 
      Vector2 targetScale, 
      float speed, 
      LeanTweenType ease = LeanTweenType.linear
    );
    
    public void Throw(Transform target, float speed, LeanTweenType ease)
    {
      Vector2 position = target.position.XY();
      Vector2 scale = target.lossyScale.XY();
      scale.x = Mathf.Abs(scale.x);
      scale.y = Mathf.Abs(scale.y);
      Throw(position, scale, speed, ease);
    }

    public void SetProducer(IAffectable producer) => 
      OverridenProducer = producer;
  }
}
