/*
 * Holds Choice values in one list per named area. It answers whether a choice appears in any list
 * and which list belongs to an integer index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;

namespace CodeBase.Data.Knowledge
{
    [Serializable]
    public class Choices
    {
        public List<Choice> MidgetCaves = new List<Choice>();
        public List<Choice> Challenge = new List<Choice>();
        public List<Choice> Raid = new List<Choice>();
        public List<Choice> OldMill = new List<Choice>();
        public List<Choice> FishermanTown = new List<Choice>();
        public List<Choice> PlaceOfOrigin = new List<Choice>();

        /// <summary>
        /// Builds the aggregated list on every call, so the cost grows with the combined size of
        /// all six lists.
        /// </summary>
        public bool Contain(Choice choice)
        {
            return Aggregated.Contains(choice);
        }

        /// <summary>
        /// Builds a new list on every read by joining the six lists in field order, so changes to
        /// the result do not reach the fields.
        /// </summary>
        public List<Choice> Aggregated
        {
            get { return MidgetCaves.Concat(Challenge).Concat(Raid).Concat(OldMill).Concat(FishermanTown).Concat(PlaceOfOrigin).ToList(); }
        }

        private static List<Choice> All()
        {
            return ItemEnumExtensions.Values<Choice>();
        }

        /// <summary>
        /// Returns the live list, so adding to it changes this object. An index outside 0 to 6
        /// gives null, which callers must check.
        /// </summary>
        public List<Choice> ByRegionIndex(int index)
        {
            switch (index)
            {
                case 0: return MidgetCaves;
                case 1: return FishermanTown;
                case 2: return Challenge;
                case 3: return OldMill;
                case 4: return FishermanTown;
                case 5: return PlaceOfOrigin;
                case 6: return Raid;
                default: return null;
            }
        }
    }
}
