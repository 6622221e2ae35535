/*
 * Unique component holding an ICursor implementation, read back as GameEntity.Cursor.
 */
using Assets.CodeBase.View.UI;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components{
  [Game] [Unique]
  public class Cursor : IComponent { public ICursor Value; }
}
