/*
 * Pairs a point type with a position; ToString gives the type, a space, then the point.
 */
using System;
using Assets.CodeBase.Common;

namespace View.Components.NailedPoints
{
    [Serializable]
    public class NailedPoint
    {
        public NailedPointType Type;
        public Point Point;
        
        public override string ToString() =>
            $"{Type} {Point}";
    }
}
