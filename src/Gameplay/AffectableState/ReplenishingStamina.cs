/*
 * Empty Entitas component with no fields, used as a flag on entities.
 */
using Entitas;

namespace Gameplay.AffectableState
{
  public class ReplenishingStamina : IComponent
  {
  }
}
