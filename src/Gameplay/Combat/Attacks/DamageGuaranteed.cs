/*
 * Unique data-less flag, set or cleared through GameEntity.isDamageGuaranteed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks{
  [Game][Unique] public class DamageGuaranteed : IComponent{}
}
