/*
 * Field-less ISavedComponent in the Game, Attack and Effect contexts, acting as a flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Infrastructure.EntitySerialization.ComponentSerialization;

namespace Gameplay.Combat.Attacks
{
  [Game]
  [Attack]
  [Effect]
  public class StrongAttack : ISavedComponent
  {
  }
}
