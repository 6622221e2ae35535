/*
 * Tracks which wiki entries the player knows and whether each has been read.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Wiki;

namespace Assets.CodeBase.Data
{
    [Serializable]
    public class WikiData
    {
        public List<WikiEntry> KnownEntries = new List<WikiEntry>();

        /// <summary>
        /// Returns true only when a known entry with this id exists and its Read flag is set.
        /// </summary>
        public bool IsNew(WikiId id) =>
            KnownEntries.Exists(x => x.Id == id && x.Read);
    }
}
