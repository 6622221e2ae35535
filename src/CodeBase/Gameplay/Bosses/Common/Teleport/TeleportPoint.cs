/*
 * Scene marker holding a teleport position plus facing and starting-point flags.
 */
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.Common.Teleport
{
  public class TeleportPoint : MonoBehaviour
  {
    public bool Turned;
    public bool IsStartingPoint;

    public TeleportPosition Position;
  }
}
