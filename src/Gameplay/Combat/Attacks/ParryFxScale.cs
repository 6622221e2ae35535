/*
 * Attack-context component holding a single float scale value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class ParryFxScale : IComponent
  {
    public float Value;
  }
}
