/*
 * Pairs a boss ability with every DirectedAttackArray found on this object and its children,
 * collected once in Awake so MagicianBehavior can read them when the battle starts.
 */
namespace Gameplay.Bosses.Magician.Behaviours {
  using System.Collections.Generic;
  using System.Linq;
  using DirectedAttacks.Behaviors.Array;
  using UnityEngine;

  public class DirectedAttackContainer : MonoBehaviour {
    public Bosses.AbilityScenarios.BossAbility Ability;
    
    public List<DirectedAttackArray> DirectedAttackArrays { get; set; }

    private void Awake() => DirectedAttackArrays = GetComponentsInChildren<DirectedAttackArray>().ToList();
  }
}
