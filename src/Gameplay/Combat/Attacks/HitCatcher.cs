/*
 * Field-less Entitas component with no context attribute, used as a presence flag.
 */
using Entitas;

namespace Gameplay.Combat.Attacks
{
  public class HitCatcher : IComponent
  {
  }
}
