/*
 * Entitas component in the Attack context holding a single float timing value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class BeforeParryCheckTiming : IComponent
  {
    public float Value;
  }
}
