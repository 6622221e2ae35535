/*
 * Field-less Attack-context component that Entitas exposes as a flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class Perilous :IComponent {}
}
