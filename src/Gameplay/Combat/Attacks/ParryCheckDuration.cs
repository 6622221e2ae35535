/*
 * Attack-context component holding a single float duration value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class ParryCheckDuration : IComponent
  {
    public float Value;
  }
}
