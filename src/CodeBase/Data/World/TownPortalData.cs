/*
 * Serializable record of a single position on a level.
 */
using System;
using Assets.CodeBase.Data.World;

namespace CodeBase.Data.World
{
  [Serializable]
  public class TownPortalData
  {
    public PositionOnLevel PositionOnLevel;
  }
}
