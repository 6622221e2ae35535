/*
 * Serializable UnityEvent carrying a SwitchState, so switch listeners can be wired up in the
 * inspector.
 */
using System;
using UnityEngine.Events;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  [Serializable]
  public class SwitchedEvent : UnityEvent<SwitchState>
  {
  }
}
