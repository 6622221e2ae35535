/*
 * Serializable pair mapping a switch state to the total time that ChangeTimingBySwitch applies to
 * its animator.
 */
using System;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  [Serializable]
  public class TimingChange
  {
    public SwitchState SwitchState;
    public float NewTotalTime;
  }
}
