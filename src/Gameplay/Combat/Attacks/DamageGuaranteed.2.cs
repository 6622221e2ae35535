/*
 * Field-less Entitas component with no context attribute, acting as a presence flag.
 */
using Entitas;

namespace Gameplay.Combat.Attacks
{
  public class DamageGuaranteed : IComponent
  {

  }
}
