/*
 * Unique data-less flag with an Event attribute, generating Any-target listener events.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Bosses
{
  [Game] [Event(EventTarget.Any)]
  [Unique]
  public class CleaningBossUp : IComponent { }
}
