/*
 * Attack-context component storing one Vector3 position in its Value field.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class HitImpactPosition : IComponent
  {
    public Vector3 Value;
  }
}
