/*
 * Holds the nails for one sprite sheet, with a lazy lookup by sprite name. The first read of
 * NailsBySprite groups Nails by SpriteName and merges the point lists of nails that share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace View.Components.NailedPoints
{
    [Serializable]
    public class SheetNailedPoints
    {
        public List<SpriteNail> Nails;
        private Dictionary<string, List<NailedPoint>> _nailsBySprite;

        public Dictionary<string, List<NailedPoint>> NailsBySprite
        {
            get
            {
                // Example: two nails named the same, with 2 and 3 points, become one entry of 5.
                // The result is cached, so changes to Nails after the first read are not
                // reflected.
                return _nailsBySprite ?? (_nailsBySprite = Nails
                    .GroupBy(x => x.SpriteName)
                    .ToDictionary(x => x.Key, x => x
                        .SelectMany(s => s.NailedPoints)
                        .ToList()));
            }
        }

        public SheetNailedPoints() =>
            Nails = new List<SpriteNail>();
    }
}
