/*
 * Attack-context component holding a reference to a Unity GameObject.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class ImpactPrefab : IComponent
  {
    public GameObject Value;
  }
}
