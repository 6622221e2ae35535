/*
 * Walks a position along the links of a GraphPoint network in a requested 2D direction, a given
 * distance per call. StartPoint is the node last reached; it is seeded as the listed point closest
 * to the first position asked for. NextPoint is the node being headed to. Move picks the neighbour
 * best aligned with the direction and steps toward it. If the distance exceeds the gap, it arrives
 * at that node, makes it the new start, and recurses with the leftover distance. GatherPoints
 * fills the candidate list from child GraphPoints.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace View.Components.WayPoints
{
    public class GraphPointsRoute : MonoBehaviour
    {
        public List<GraphPoint> Points = new List<GraphPoint>();
        
        public GraphPoint StartPoint { get; set; }
        public GraphPoint NextPoint { get; set; }

        private GraphPoint ClosestPoint(Vector2 from)
        {
            GraphPoint closestPoint = null;
            // An empty Points list gives null. On equal distances the earlier point wins, because
            // the comparison is strict.
            float distance = float.MaxValue;
            
            foreach (var graphPoint in Points)
            {
                var magnitude = (graphPoint.Position - from).magnitude;
                if (distance > magnitude)
                {
                    distance = magnitude;
                    closestPoint = graphPoint;
                }
            }

            return closestPoint;
        }
        
        public bool Move(Vector2 from, Vector2 normalizedDirection, float maxDistance, out Vector2 position)
        {
            if (StartPoint == null)
            {
                // Seeded only while StartPoint is null; later calls follow the route instead of
                // snapping to the closest point.
                StartPoint = ClosestPoint(from);
            }
            
            if (CheckNoMovesAvailable(from, normalizedDirection))
            {
                position = from;
                return false;
            }

            var currentDistance = (NextPoint.Position - from).magnitude;
            
            // Example: from (0,0) with NextPoint at (4,0) and maxDistance 1, currentDistance is 4.
            // Lerping by 0.25 gives (1,0), and the method returns true.
            if (currentDistance >= maxDistance)
            {
                position = Vector2.Lerp(from, NextPoint.Position, maxDistance / currentDistance);
                return true;
            }
            
            // The node has been reached, so the leftover distance continues from it. If no
            // neighbour fits the direction there, the recursion returns false with the position at
            // that node, and the whole call reports false.
            StartPoint = NextPoint;
            NextPoint = null;
            
            var result =  Move(StartPoint.Position, normalizedDirection, maxDistance - currentDistance, out var endPosition);
            position = endPosition;
            return result;
        }

        private bool CheckNoMovesAvailable(Vector2 from, Vector2 normalizedDirection)
        {
            if (NextPoint == null)
            {
                NextPoint = NextPointByDirection(StartPoint, normalizedDirection);
                // A new target is chosen only when none is pending. Null means no neighbour lies
                // within 90 degrees of the direction.
                return NextPoint == null; 
            }

            // While mid-edge, the direction is checked against the current edge rather than
            // choosing a new neighbour.
            return !CheckMoveFromEdge(from, normalizedDirection);
        }

        private bool CheckMoveFromEdge(Vector2 from, Vector2 normalizedDirection)
        {
            var distanceToNextPoint = (NextPoint.Position - from).normalized;
            // A positive dot product means the direction still points toward NextPoint, so
            // movement continues along the edge.
            if (Vector2.Dot(distanceToNextPoint, normalizedDirection) > 0)
            {
                return true; 
            }

            // Turning back is allowed only if NextPoint links back to StartPoint. The two are then
            // swapped, so the walk heads to the old start.
            if (!NextPoint.HasPoint(StartPoint)) return false;
            
            (StartPoint, NextPoint) = (NextPoint, StartPoint);
            return true;
        }

        private GraphPoint NextPointByDirection(GraphPoint point, Vector2 direction)
        {
            GraphPoint result = null;
            var position = point.Position;
            
            // Starting at zero means only neighbours strictly in front (under 90 degrees) can be
            // picked, and the most aligned one wins.
            float maxDot = 0;
            foreach (var childPoint in point.Points)
            {
                var toPoint = childPoint.Position - position;
                var dot = Vector2.Dot(direction, toPoint.normalized);
                if (dot > maxDot)
                {
                    maxDot = dot;
                    result = childPoint;
                }
            }

            return result;
        }

        public void GatherPoints()
        {
            
            var points = GetComponentsInChildren<GraphPoint>();
            if (points.IsNullOrEmpty())
            {
                return;
            }

            // A hash set of existing entries stops repeated gathering from adding duplicates and
            // keeps the current order.
            var hashPoints = new HashSet<GraphPoint>(Points);
            foreach (var point in points)
            {
                if(!hashPoints.Contains(point))
                    Points.Add(point);
            }
        }
    }
}
