/*
 * Entitas component holding a set of integers, where duplicate entries are ignored.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Combat.Attacks
{
  public class Contacts : IComponent
  {
    public HashSet<int> Value;
  }
}
