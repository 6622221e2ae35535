/*
 * Field-less Boss-context component, so its presence alone acts as a flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class ChanneledBeamAbility : IComponent { }
}
