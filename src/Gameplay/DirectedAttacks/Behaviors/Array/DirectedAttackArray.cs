/*
 * Keeps an inspector-editable list of directed attacks with delays and shuffle settings, and can
 * fill that list from child setups.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors.Array
{
  public class DirectedAttackArray : MonoBehaviour
  {
    public List<ArrayAttack> Attacks;
    public bool Randomize;
    public int ShuffleCycles;
    public bool ExchangeDelays;
    public float ShufflingDelay = 0.5f;
    public float ShufflingRoundDuration = 1f;

    public void Collect()
    {
      var attacks = gameObject.GetComponentsInChildren<DirectedAttackSetup>();
      for (var i = 0; i < attacks.Length; i++)
      {
        var attack = attacks[i];
        // Setups already in the list are skipped, so repeated calls add only new children, each
        // with zero delay.
        if (Attacks.Exists(x => x.Attack == attack) == false)
          Attacks.Add(new ArrayAttack(attack, 0f));
      }
    }

    private void EndListElement(int index)
    {
    }
  }
}
