/*
 * Unique component wrapping a Choices value, exposed on GameEntity as Choices.
 */
using CodeBase.Data.Knowledge;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components{
  [Game] [Unique] public class ChoicesComponent : IComponent { public CodeBase.Data.Knowledge.Choices Value; }
}
