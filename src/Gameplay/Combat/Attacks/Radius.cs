/*
 * Entitas component with no context attribute that holds one float radius.
 */
using Entitas;

namespace Gameplay.Combat.Attacks
{
  public class Radius : IComponent
  {
    public float Value;
  }
}
