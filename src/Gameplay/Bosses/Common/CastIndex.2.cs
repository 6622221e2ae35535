/*
 * Integer cast index in both contexts; cast systems copy it from abilities to bosses.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Bosses.Common {
  [Boss, Game]
  public class CastIndex : IComponent {
    public int Value;
  }
}
