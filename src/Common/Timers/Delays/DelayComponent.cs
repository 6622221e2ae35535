/*
 * Unique game-context float component, reached on GameEntity through Delay, AddDelay and
 * ReplaceDelay.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Delays
{
  [Game, Unique]
  public class DelayComponent : IComponent
  {
    public float Value;
  }
}
