/*
 * Unique game-context flag marking the Tormentress boss entity for direct lookup.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Game]
  [Unique]
  public class TormentressBoss : Entitas.IComponent { }
}
