/*
 * Boss-context component holding a single float lifetime value on an entity.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class LifeTime : IComponent {
    public float Value;
  }
}
