/*
 * Unique game-context component holding one int, read as GameEntity.CastIndex.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Bosses.Common
{
  [Game][Unique] public class CastIndex : IComponent { public int Value; }
}
