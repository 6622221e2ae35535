/*
 * Unique data-less flag; its Event attribute makes Entitas generate Any-target listener events.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
  [Game] [Event(EventTarget.Any)]
  [Unique]
  public class CooldownUp : IComponent { }
}
