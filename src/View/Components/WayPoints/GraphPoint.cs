/*
 * Node of a waypoint graph that holds its linked neighbour points and exposes its world position
 * in 2D. Links are one-way per node. AddPoint ignores duplicates, and removing a point that is not
 * linked does nothing.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace View.Components.WayPoints
{
    public class GraphPoint : MonoBehaviour
    {
        public List<GraphPoint> Points = new List<GraphPoint>();
        public Vector2 Position => transform.position.XY();

        public void AddPoint(GraphPoint point)
        {
            if(HasPoint(point)) return;
            Points.Add(point);
        }

        public void RemovePoint(GraphPoint point)
        {
            Points.Remove(point);
        }

        public bool HasPoint(GraphPoint point)
        {
            return Points.IndexOf(point) != -1;
        }
    }
}
