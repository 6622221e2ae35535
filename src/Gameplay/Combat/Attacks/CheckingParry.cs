/*
 * Field-less Attack-context component, set or cleared as a flag by Entitas.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class CheckingParry : IComponent
  {

  }
}
