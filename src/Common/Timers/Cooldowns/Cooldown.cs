/*
 * Unique game-context component holding one float, read through GameEntity.Cooldown.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
  [Game, Unique] public class Cooldown : IComponent
  {
    public float Value;
  }
}
