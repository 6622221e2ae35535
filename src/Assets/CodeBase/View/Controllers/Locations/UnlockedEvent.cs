/*
 * A parameterless UnityEvent, marked serializable so it can be set up and stored in the inspector.
 */
using System;
using UnityEngine.Events;

namespace Assets.CodeBase.View.Controllers.Locations
{
  [Serializable]
  public class UnlockedEvent : UnityEvent
  {
  }
}
