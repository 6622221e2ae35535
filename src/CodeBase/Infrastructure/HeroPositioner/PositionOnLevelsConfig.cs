/*
 * Serializable holder for a list of PositionOnLevel entries, initialized empty so it is never
 * null.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Data.World;

namespace CodeBase.Infrastructure.HeroPositioner
{
    [Serializable]
    public class PositionOnLevelsConfig
    {
        public List<PositionOnLevel> PositionOnLevels = new List<PositionOnLevel>();
    }
}
