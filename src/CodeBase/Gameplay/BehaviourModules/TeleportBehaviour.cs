/*
 * Moves the monster to a TeleportPoint on an ability's frame callback. TeleportTo binds the move
 * to abilities 1 to 4, optionally binds Custom1Callback to the before-teleport step, and then
 * plays the ability. The move keeps the current z, uses the turned scale when the point is marked
 * Turned, spawns the after-teleport object, and raises OnAfterTeleported. Listed children are
 * detached at start and destroyed in CleanUp.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using CodeBase.Gameplay.Bosses.Common.Teleport;
using Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules
{
  public class TeleportBehaviour : BehaviourModule
  {
    public List<Transform> ToUnparent;
    public GameObject SpawnBeforeTeleport;
    public GameObject SpawnAfterTeleport;

    public Action OnBeforeTeleported;
    public Action OnAfterTeleported;

    private Vector3 _originalScale;
    private Vector3 _turnedScale;

    protected override void OnStart()
    {
      base.OnStart();
      // Detached so they stay in place when this transform moves or changes scale.
      foreach (var child in ToUnparent) 
        child.SetParent(null);
      
      _originalScale = transform.localScale;
      // Both scales are captured once here, so TeleportToPoint always switches between these two
      // stored values rather than the current scale.
      _turnedScale = _originalScale.X(-_originalScale.x);
    }

    public override void CleanUp()
    {
      foreach (var child in ToUnparent)
      {
        if (!child.IsDestroyedOrNull()) 
          UnityEngine.Object.Destroy(child.gameObject);
      }

      OnBeforeTeleported = null;
      OnAfterTeleported = null;
    }

    public void TeleportTo(int abilityIndex, TeleportPoint point)
    {
      // Indices outside 1 to 4 still play the ability but bind no teleport.
      switch (abilityIndex)
      {
        case 1:
          Parent.Conductor.Ability1FrameCallback = () => TeleportToPoint(point);
          break;
        case 2:
          Parent.Conductor.Ability2FrameCallback = () => TeleportToPoint(point);
          break;
        case 3:
          Parent.Conductor.Ability3FrameCallback = () => TeleportToPoint(point);
          break;
        case 4:
          Parent.Conductor.Ability4FrameCallback = () => TeleportToPoint(point);
          break;
      }

      // Custom1Callback is bound only when there is something to do before teleporting; otherwise
      // any existing binding is left as it is.
      if (SpawnBeforeTeleport || OnBeforeTeleported != null)
        Parent.Conductor.Custom1Callback = BeforeTeleport;

      Parent.Conductor.PlayAbility(abilityIndex);
    }

    private void TeleportToPoint(TeleportPoint point)
    {
      transform.SetWorldXYPreserveZ(point.transform.position);
      transform.localScale = point.Turned ? _turnedScale : _originalScale;
      SpawnAfterTeleportObject();
      OnAfterTeleported?.Invoke();
    }

    private void BeforeTeleport()
    {
      OnBeforeTeleported?.Invoke();
      if (SpawnBeforeTeleport)
        Injected.Instantiate(SpawnBeforeTeleport, transform.position, Quaternion.identity);
    }

    private void SpawnAfterTeleportObject()
    {
      if (SpawnAfterTeleport)
        Injected.Instantiate(SpawnAfterTeleport, transform.position, Quaternion.identity);
    }
  }
}
