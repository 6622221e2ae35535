/*
 * Maps a floor height to a sorting layer name. Each registered entry pairs an appearance's sorting
 * layer, read when it is added, with a Y threshold. LayerByY picks the nearest threshold above the
 * given floor, and Clear empties the list so it can be reused.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Abstract;

namespace CodeBase.View.Fx
{
    public class FloorSortingLayers
    {
        static readonly string DefaultLayer = "Background Fx";

        static readonly SortingLayerByY DefaultSortingLayerByY = new SortingLayerByY(DefaultLayer, float.MaxValue);
        readonly List<SortingLayerByY> _layers = new List<SortingLayerByY>();

        public void AddIAppearance(IAppearance dude, float y)
        {
            _layers.Add(new SortingLayerByY(dude.SortingLayer, y));
        }

        /// <summary>
        /// Picks the entry with the smallest Y that is strictly above floorY. The sentinel at
        /// float.MaxValue yields DefaultLayer when no entry qualifies. Example: entries A at 2 and
        /// B at 5 give A for floorY 1, B for floorY 3 and DefaultLayer for floorY 6. When two
        /// entries have equal Y, the earlier one wins.
        /// </summary>
        public string LayerByY(float floorY)
        {
            var layer = DefaultSortingLayerByY;

            foreach (var l in _layers)
            {
                if (l.Y > floorY && l.Y < layer.Y)
                    layer = l;
            }

            return layer.Layer;
        }

        public void Clear()
        {
            _layers.Clear();
        }

        readonly struct SortingLayerByY
        {
            public readonly float Y;
            public readonly string Layer;

            public SortingLayerByY(string layer, float y)
            {
                Y = y;
                Layer = layer;
            }
        }
    }
}
