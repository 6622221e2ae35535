/*
 * Inspector settings for an impact marker: its prefab and how long it stays visible.
 */
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class ImpactMarkerSetup : MonoBehaviour
  {
    public float VisibleSeconds;
    public ImpactMarker Prefab;
  }
}
