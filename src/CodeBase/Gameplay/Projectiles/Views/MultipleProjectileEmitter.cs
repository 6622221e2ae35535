/*
 * Spawns one new thrown object for each target picked at random from TargetPoints and throws it
 * from Origin. The target's position and absolute scale come from ThrowableObject's Transform
 * overload.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public class MultipleProjectileEmitter : MonoBehaviour
  {
    public float Speed = 1;
    public Transform Origin;
    public ThrowableObject ThrowablePrefab;
    public int Count = 3;
    public List<Transform> TargetPoints = new List<Transform>();
    public LeanTweenType Ease = LeanTweenType.linear;
    private List<Transform> _cache = new List<Transform>();
    private List<Transform> _randoms = new List<Transform>();

    public void Throw()
    {
      PickRandomTargets(_randoms);

      foreach (Transform target in _randoms)
      {
        ThrowableObject projectile = Injected.Instantiate(ThrowablePrefab);
        projectile.SetWorldPosition(Origin.position);
        projectile.Throw(target, Speed, Ease);
      }
    }

    private void PickRandomTargets(List<Transform> randoms)
    {
      // The pick runs on the reused scratch list rather than on the serialized TargetPoints list.
      // _randoms is reused between calls too.
      _cache.Clear();
      _cache.AddRange(TargetPoints);
      RandomExtension.PickRandomNonAlloc(_cache, randoms, Count);
    }
  }
}
