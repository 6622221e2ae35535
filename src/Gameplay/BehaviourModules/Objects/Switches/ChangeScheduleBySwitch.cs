/*
 * Swaps the schedule of a Scheduler in response to switch state. Change and ChangeImmediately look
 * up the entry for the given state and pass its schedule to the scheduler, through its regular
 * path or its immediate one. A player respawn restores the scheduler's initial schedule. The
 * respawn handler is added in OnAwake and removed in OnDestroy.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;
using View.Abstract;
using View.Components.VisualFx.Schedules;
using View.Controllers.Locations;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  public class ChangeScheduleBySwitch : ControllerBase
  {
    public Scheduler Scheduler;
    public List<ScheduleChange> NewSchedules;
    private LocationContainer _location;

    [Inject]
    public void Construct(LocationContainer location) =>
      _location = location;

    protected override void OnAwake()
    {
      base.OnAwake();

      // Falls back to a Scheduler on the same GameObject when none is assigned.
      if (Scheduler == null)
        Scheduler = GetComponent<Scheduler>();
      
      _location.OnPlayerRespawned += OnPlayerRespawn;
    }

    public void Change(SwitchState switchState)
    {
      // List.Find returns the first entry whose state matches, or null, in which case nothing
      // changes.
      ScheduleChange change = NewSchedules.Find(x => x.SwitchState == switchState);
      
      if (change != null) 
        Scheduler.ChangeSchedule(change.NewSchedule);
    }

    [UsedImplicitly]
    public void ChangeImmediately(SwitchState switchState)
    {
      // Same lookup as Change, but the result goes through the scheduler's immediate, on-the-fly
      // path.
      ScheduleChange change = NewSchedules.Find(x => x.SwitchState == switchState);

      if (change != null)
        Scheduler.ChangeScheduleImmediatelyOnTheFly(change.NewSchedule);
    }

    /// <summary>
    /// Resets to the initial schedule regardless of which state the switch was left in.
    /// </summary>
    private void OnPlayerRespawn() =>
      Scheduler.ResetToInitialSchedule();

    private void OnDestroy() =>
      _location.OnPlayerRespawned -= OnPlayerRespawn;
  }
}
