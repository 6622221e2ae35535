/*
 * Unique component holding an EnemyConductor reference, reached through GameEntity.Conductor and
 * hasConductor.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
  [Game]
  [Unique]
  public class Conductor : IComponent
  {
    public EnemyConductor Value;
  }
}
