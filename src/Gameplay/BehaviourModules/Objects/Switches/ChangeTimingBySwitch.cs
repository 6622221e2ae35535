/*
 * Drives a TransformsArrayAnimator from switch state. Change first applies the total time of the
 * first matching TimingChange, then performs the first matching ActionOnSwitch: pause, play or
 * nothing. On player respawn the animator is reset to its initial state; the handler is added in
 * OnAwake and removed in OnDestroy.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using View.Components.WayPoints;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using View.Controllers.Locations;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  public class ChangeTimingBySwitch : ControllerBase
  {
    public TransformsArrayAnimator ArrayAnimator;
    public List<TimingChange> TimingChanges;
    public List<ActionOnSwitch> ActionsOnSwitch;
    private LocationContainer _location;
    
    [Inject]
    public void Construct(LocationContainer location) =>
      _location = location;

    protected override void OnAwake()
    {
      base.OnAwake();

      // Falls back to an animator on the same GameObject when none is assigned.
      if (ArrayAnimator == null)
        ArrayAnimator = GetComponent<TransformsArrayAnimator>();
      
      _location.OnPlayerRespawned += OnPlayerRespawn;
    }

    public void Change(SwitchState switchState)
    {
      // Timing is applied before the play or pause action, so the action runs against the updated
      // total time.
      ChangeTiming(switchState);
      PerformActionOnSwitched(switchState);
    }

    private void PerformActionOnSwitched(SwitchState switchState)
    {
      // First entry with a matching state; null means the state has no action and the method
      // returns.
      ActionOnSwitch actionOnSwitch = ActionsOnSwitch.Find(x => x.SwitchState == switchState);
      
      if (actionOnSwitch == null)
        return;

      // None is handled explicitly as doing nothing; any value not listed here also has no effect.
      switch (actionOnSwitch.Action)
      {
        case OnSwitchAction.None:
          break;
        case OnSwitchAction.Stop:
          ArrayAnimator.Pause();
          break;
        case OnSwitchAction.Run:
          ArrayAnimator.Play();
          break;
      }
    }

    private void ChangeTiming(SwitchState switchState)
    {
      TimingChange change = TimingChanges.Find(x => x.SwitchState == switchState);
      
      // A state without a TimingChange leaves the current total time as it is.
      if (change != null) 
        ArrayAnimator.ChangeTotalTime(change.NewTotalTime);
    }

    private void OnPlayerRespawn() =>
      ArrayAnimator.ResetToInitial();

    private void OnDestroy() =>
      _location.OnPlayerRespawned -= OnPlayerRespawn;
  }
}
