/*
 * Field-less Attack-context component that Entitas treats as a flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class SimpleAttack : IComponent
  {
    
  }
}
