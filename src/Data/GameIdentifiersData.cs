/*
 * Maps each Identity to an int, kept as part of game data.
 */
using System.Collections.Generic;
using Infrastructure.Identifiers;

namespace Data
{
  public class GameIdentifiersData
  {
    public Dictionary<Identity, int> Identifiers = new Dictionary<Identity, int>();
  }
}
