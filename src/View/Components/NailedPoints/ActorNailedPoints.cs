/*
 * Holds one actor's nailed-point data, keyed by sprite sheet name.
 */
using System;
using System.Collections.Generic;

namespace View.Components.NailedPoints
{
    [Serializable]
    public class ActorNailedPoints
    {
        public Dictionary<string, SheetNailedPoints> NailedPointsBySheetName;

        public ActorNailedPoints() =>
            NailedPointsBySheetName = new Dictionary<string, SheetNailedPoints>();

        /// <summary>
        /// Returns null for an unknown sheet name instead of throwing. A null sheet name still
        /// throws, from Dictionary.ContainsKey.
        /// </summary>
        public SheetNailedPoints NailedPointsFor(string sheetName) =>
            NailedPointsBySheetName.ContainsKey(sheetName) ? NailedPointsBySheetName[sheetName] : null;
    }
}
