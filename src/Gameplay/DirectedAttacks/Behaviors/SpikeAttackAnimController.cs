/*
 * Each physics step, places a spike on the line from its attack's position toward the hurtbox,
 * stopping TargetOffset short of the hurtbox, at the fraction given by Phase.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class SpikeAttackAnimController : MonoBehaviour
  {
    public DirectedAttack Attack;
    public float TargetOffset = 1.77f;
    public float Phase;
    public bool FlipsByTargetPosition;

    private Vector3 StartPosition => Attack.transform.position;
    private Vector3 Target => Attack.Hurtbox.transform.position;

    private void Start()
    {
      // Flips once at start by negating the y scale when the target lies to the right.
      if (FlipsByTargetPosition && Target.x > transform.position.x)
        transform.ScaleY(-1f * transform.localScale.y);
    }

    private void FixedUpdate()
    {
      var distance = (Target - StartPosition).magnitude;
      // With distance 10 and offset 1.77 this is 0.177, so the end point sits 8.23 from the start;
      // Phase 0.5 puts the spike 4.115 along.
      var phaseByOffset = TargetOffset / distance;
      var target = Vector3.Lerp(Target, StartPosition, phaseByOffset);
      transform.position = Vector3.Lerp(StartPosition, target, Phase);
    }
  }
}
