/*
 * Attack-context component holding a single string path value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class StrikeSpritesPath : IComponent
  {
    public string Value;
  }
}
