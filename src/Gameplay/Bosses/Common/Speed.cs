/*
 * Boss-context component holding a single float speed value on an entity.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class Speed : IComponent {
    public float Value;
  }
}
