/*
 * Boss-context component holding one GameObject reference for summon effects.
 */
using UnityEngine;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class SummonFx : IComponent {
    public GameObject Value;
  }
}
