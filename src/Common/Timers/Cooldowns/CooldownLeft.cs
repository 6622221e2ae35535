/*
 * Unique game-context float component, read and replaced through GameEntity.CooldownLeft
 * accessors.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
  [Game, Unique]
  public class CooldownLeft : IComponent
  {
    public float Value;
  }
}
