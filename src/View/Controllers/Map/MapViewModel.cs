/*
 * Holds the objects built for one map so they can be torn down together. ClearView destroys every
 * room, line and the entrance and empties the lists, skipping null lists and a missing entrance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace View.Controllers.Map
{
    public class MapViewModel
    {
        public List<MapRoom> Rooms;
        public List<MapLine> Lines;
        public GameObject Entrance;

        public void ClearView()
        {
            Rooms?.ForEach(room => UnityEngine.Object.Destroy(room.gameObject));
            Rooms?.Clear();
            
            Lines?.ForEach(line => UnityEngine.Object.Destroy(line.gameObject));
            Lines?.Clear();

            if (Entrance) 
                UnityEngine.Object.Destroy(Entrance);
        }
    }
}
