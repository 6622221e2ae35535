/*
 * Attack-context component holding a single float timer value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class ParryCheckTimer : IComponent
  {
    public float Value;
  }
}
