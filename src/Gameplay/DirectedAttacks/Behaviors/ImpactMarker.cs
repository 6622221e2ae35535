/*
 * Marker shown at an attack's impact point. Initialize adds a self-destruct with the given fuse,
 * the effect plays on start, and SubscribeDestroy also removes the marker when the given object's
 * monster is killed. CleanUp unsubscribes so the monster's event no longer references this marker.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using View.Components.VisualFx;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class ImpactMarker : ControllerBase
  {
    public VisualFx Fx;
    private MinionController _minionController;

    public ImpactMarker Initialize(float destroyAfter)
    {
      gameObject.AddComponent<SelfDestruct>().fuseLength = destroyAfter;
      return this;
    }

    protected override void OnStart()
    {
      base.OnStart();
      // Fx is optional; Unity's boolean check also treats a destroyed object as absent.
      if (Fx)
        Fx.PlayWithChildren(null);
    }

    public ImpactMarker SubscribeDestroy(GameObject with)
    {
      // Objects without a HittableObject leave the marker to its self-destruct timer alone.
      var hittable = with.GetComponent<HittableObject>();
      if (hittable != null)
      {
        _minionController = hittable.Parent;
        _minionController.MonsterKilled += Destroy;
      }
      return this;
    }

    public override void CleanUp()
    {
      base.CleanUp();
      _minionController?.With(x => x.MonsterKilled -= Destroy);
    }

    private void Destroy(MonsterKilledArgs a)
    {
      Destroy(gameObject);
    }
  }
}
