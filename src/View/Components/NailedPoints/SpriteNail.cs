/*
 * Names one sprite and lists the nailed points attached to it.
 */
using System;
using System.Collections.Generic;

namespace View.Components.NailedPoints
{
    [Serializable]
    public class SpriteNail
    {
        public string SpriteName;
        public List<NailedPoint> NailedPoints;

        public SpriteNail() =>
            NailedPoints = new List<NailedPoint>();

        /// <summary>
        /// A null sprite name prints as an empty string.
        /// </summary>
        public override string ToString() =>
            SpriteName ?? "";
    }
}
