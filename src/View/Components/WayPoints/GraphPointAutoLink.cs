/*
 * Rebuilds links between moving and fixed graph points every frame, based on distance. Each
 * dynamic point is checked against each static point. Pairs closer than LinkRadius in the XY plane
 * are linked both ways, and pairs farther apart are unlinked both ways, so the links follow the
 * points as they move.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace View.Components.WayPoints
{
    public class GraphPointAutoLink : MonoBehaviour
    {
        public GraphPoint[] DynamicPoints = new GraphPoint[0]; 
        public GraphPoint[] StaticPoints = new GraphPoint[0];
        public float LinkRadius = 0.1f;

        public void Update()
        {
            foreach (var dynPoint in DynamicPoints)
            {
                foreach (var statPoint in StaticPoints)
                {
                    CheckDynamicPoint(dynPoint, statPoint);
                }
            }
        }

        private void CheckDynamicPoint(GraphPoint dynamicPoint, GraphPoint staticPoint)
        {
            if (CheckRadius(dynamicPoint, staticPoint))
            {
                // AddPoint skips links that already exist, so repeating this every frame while in
                // range adds no duplicates.
                dynamicPoint.AddPoint(staticPoint);
                staticPoint.AddPoint(dynamicPoint);
            }
            else
            {
                dynamicPoint.RemovePoint(staticPoint);
                staticPoint.RemovePoint(dynamicPoint);
            }
        }

        private bool CheckRadius(GraphPoint point1, GraphPoint point2)
        {
            // The test ignores z and uses strict less-than, so points exactly LinkRadius apart
            // count as out of range.
            return ((point1.transform.position.XY() - point2.transform.position.XY()).magnitude < LinkRadius);
        }

        private void OnDrawGizmosSelected()
        {
            if (DynamicPoints.IsNullOrEmpty()) return;
            
            foreach (var point in DynamicPoints)
            {
                // Shows the link radius around each dynamic point while the object is selected in
                // the editor.
                Gizmos.DrawWireSphere(point.Position, LinkRadius);
            }
        }
    }
}
