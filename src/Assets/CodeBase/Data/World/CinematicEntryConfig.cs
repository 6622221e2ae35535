using System;
using CodeBase.View.UI.Cinematics;

namespace Assets.CodeBase.Data.World
{
    /// <summary>
    /// A cinematic and the place on a level where play continues after it.
    /// </summary>
    [Serializable]
    public class CinematicEntryConfig
    {
        public CinematicId Id;
        public PositionOnLevel PositionOnLevel;
    }
}
