/*
 * Int link with a non-unique index in the Game and Attack contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
    [Game, Attack]
  public class EntityLink : IComponent
  {
    [EntityIndex]
    public int Id;
  }
}
