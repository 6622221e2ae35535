/*
 * Unique game-context component storing one float, exposed on GameEntity as CooldownDuration.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
  [Game, Unique]
  public class CooldownDuration : IComponent
  {
    public float Value;
  }
}
