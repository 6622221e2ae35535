/*
 * Attack-context component holding one VibranceSpell value.
 */
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class VibranceSpellComponent : IComponent
  {
    public VibranceSpell Value;
  }
}
