/*
 * Boss-context component wrapping one TeleportPoint value for an ability entity.
 */
using CodeBase.Gameplay.Bosses.Common.Teleport;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class TeleportPointComponent : IComponent {
    public TeleportPoint Value;
  }
}
