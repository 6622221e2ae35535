/*
 * Entity-backed object from which a directed attack appears. It can show a temporary blink child
 * and tween itself to a position, returning a promise for the move. When it carries a hittable
 * object, its entity is destroyed once that monster is killed.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Gameplay.Components;
using RSG;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class DirectedAttackStart : Common.Behaviors.EntityBehavior
  {
    private UnityEngine.GameObject _blink;

    protected override void OnStart()
    {
      SubscribeDestroyIfHittable();
    }

    public DirectedAttackStart ShowBlink(GameObject blink, float time = 0)
    {
      // A time of 0 skips the blink entirely; otherwise the blink instance is hidden after time
      // seconds, not destroyed.
      if (time == 0)
        return this;
      _blink = UnityEngine.Object.Instantiate(blink, transform);
      Common.Delay.For(time, () =>
      {
        // The blink may already be gone by the time the delay fires, so it is checked before
        // hiding.
        if (Common.Extensions.ObjectExtensions.IsDestroyedOrNull(_blink) == false)
          _blink.SetActive(false);
      });
      return this;
    }

    public IPromise MoveToPosition(Vector3 position, float time = 0, float delayMoveFor = 0,
      bool asBossDependant = false, Vector3 lookAt = default)
    {
      var promise = new Promise();
      // A zero duration or being already in place snaps and resolves at once, so callers can chain
      // on the promise either way.
      if (time == 0 || transform.position == position)
      {
        transform.position = position;
        promise.Resolve();
        return promise;
      }
      
      // The tween starts only after delayMoveFor, and the promise resolves when the position tween
      // completes.
      Common.Delay.For(delayMoveFor, () =>
      {
        LeanTween.value(gameObject, 
          v => transform.position = v, 
          transform.position, position, time)
          .setOnComplete(x => promise.Resolve());
        // A default lookAt means no rotation; otherwise the look target is tweened from the zero
        // vector to lookAt over the same time.
        if (lookAt != default)
          LeanTween.value(gameObject, v => this.LookAt(v), (Vector3) default, lookAt, time);
      }).With(x =>
      {
        // The delay's entity, when present, is marked boss dependent according to asBossDependant.
        if (x?.Entity != null)
          x.Entity.isBossDependant = asBossDependant;
      });
      return promise;
    }

    private void SubscribeDestroyIfHittable()
    {
      var hittable = GetComponent<HittableObject>();
      if (hittable != null)
        hittable.Parent.MonsterKilled += DestroyEntity;
    }

    private void DestroyEntity(MonsterKilledArgs a)
    {
      // Entity is cleared after destroying so later code sees no entity.
      Entity.SafeDestroy();
      Entity = null;
    }
  }
}
