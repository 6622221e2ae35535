/*
 * Entitas component, with no context attribute, that holds one float value.
 */
using Entitas;

namespace Gameplay.Combat.Attacks
{
  public class DamageAfterReductions : IComponent
  {
    public float Value;
  }
}
