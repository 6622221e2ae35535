/*
 * Links a DirectedAttack to a ChanneledAttack. On Start it aims the beam from the attack to its
 * hurtbox, from the owner at the hero, and shows anticipation. StartChanneling fires the beam with
 * OnFinished as the callback.
 */
using Common;
using Gameplay.DirectedAttacks.Behaviors;
using JetBrains.Annotations;
using UnityEngine;

namespace Gameplay.Channeled
{
  public class DirectedChanneledAttack : MonoBehaviour
  {
    public DirectedAttack DirectedAttack;
    public ChanneledAttack ChanneledAttack;

    private void Start()
    {
      ChanneledAttack.StartPoint = DirectedAttack.transform;
      ChanneledAttack.EndPoint = DirectedAttack.Hurtbox.transform;
      ChanneledAttack.Monster = DirectedAttack.Owner;
      ChanneledAttack.TargetAffectable = DirectedAttack.Hero;
      ChanneledAttack.Anticipation();
    }

    [UsedImplicitly]
    public void StartChanneling() =>
      ChanneledAttack.PewPew(DirectedAttack.OnFinished);
  }
}
