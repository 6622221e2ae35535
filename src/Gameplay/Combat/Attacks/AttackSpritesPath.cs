/*
 * Entitas component holding a single string path value, with no context attribute.
 */
using Entitas;

namespace Gameplay.Combat.Attacks
{
  public class AttackSpritesPath : IComponent
  {
    public string Value;
  }
}
