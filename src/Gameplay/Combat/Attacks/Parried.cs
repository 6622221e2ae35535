/*
 * Field-less Attack-context component, so Entitas treats it as a flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class Parried : IComponent
  {

  }
}
