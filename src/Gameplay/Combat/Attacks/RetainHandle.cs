/*
 * Attack-context component holding an untyped object reference in its Value field.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class RetainHandle : IComponent
  {
    public object Value;
  }
}
