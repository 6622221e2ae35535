/*
 * Serializable pair mapping a switch state to the schedule that ChangeScheduleBySwitch applies in
 * that state.
 */
using System;
using UnityEngine.Serialization;
using View.Components.VisualFx.Schedules;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  [Serializable]
  public class ScheduleChange
  {
    public SwitchState SwitchState;
    public PlaySchedule NewSchedule;
  }
}
