/*
 * Top-level container that maps a string key to each actor's nailed points; it starts empty.
 */
using System.Collections.Generic;

namespace View.Components.NailedPoints
{
    public class NailedPointStorage
    {
        public Dictionary<string, ActorNailedPoints> ActorNailsByKey;

        public NailedPointStorage() =>
            ActorNailsByKey = new Dictionary<string, ActorNailedPoints>();
    }
}
