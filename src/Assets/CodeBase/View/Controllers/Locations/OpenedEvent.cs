/*
 * Serializable parameterless UnityEvent that Lock raises whenever it opens.
 */
using UnityEngine.Events;

namespace Assets.CodeBase.View.Controllers.Locations
{
  [System.Serializable]
  public class OpenedEvent : UnityEvent
  {
  }
}
