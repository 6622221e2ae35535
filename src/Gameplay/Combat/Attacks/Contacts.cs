/*
 * Unique component holding a HashSet of ints, stored by reference on GameEntity.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks{
  [Game]
  [Unique]
  public class Contacts : IComponent { public HashSet<int> Value; }
}
