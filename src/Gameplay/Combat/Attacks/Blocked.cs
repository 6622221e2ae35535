/*
 * Field-less Attack-context component, so Entitas treats it as a boolean flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class Blocked : IComponent
  {

  }
}
