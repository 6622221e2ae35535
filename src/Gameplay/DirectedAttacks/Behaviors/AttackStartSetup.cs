/*
 * Inspector settings for an attack's start object: prefab, start position, delays, move duration,
 * a blink object with its duration, and whether it faces the impact.
 */
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class AttackStartSetup : MonoBehaviour
  {
    public float Delay;
    public float TakePositionDuration;
    public float DelayBeforeTakePosition;
    public DirectedAttackStart Prefab;
    public Transform StartPosition;
    public GameObject Blink;
    public float BlinkDuration;
    public bool LookAtImpact;
  }
}
