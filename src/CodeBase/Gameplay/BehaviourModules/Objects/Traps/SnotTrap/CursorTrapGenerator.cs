/*
 * Lays out a three-point cursor trap around this object and activates it. Generate first moves the
 * object so the outermost possible point stays on screen. It then places the points at random
 * distances in three random angular sectors under a random rotation, sizes their radii from their
 * spacing, and gives each point a random sprite and rotation. It indexes Trap.Points 0 to 2 and
 * wraps neighbours by Points.Count, so the layout assumes exactly three points.
 */
using Gameplay.BehaviourModules.Objects.Traps.SnotTrap;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Traps.SnotTrap
{
    public class CursorTrapGenerator : MonoBehaviour
    {
        public CursorTrap Trap;
        public float InnerRadius = .3f;
        public float OuterRadius = .6f;
        public Sprite[] StopPointsSprites = System.Array.Empty<Sprite>();
        public float MinRadiusDiff = 0.5f;

        private int Count => Trap.Points.Count;

        public void Generate()
        {
            UnityEngine.Camera mainCamera = UnityEngine.Camera.main;
            EnsureInScreenBounds(mainCamera);
            
            Vector3 trapPos = transform.position;

            float[] angles = new float[3];
            // These are shares of a full turn: two fall in [0.25, 0.4] and the third takes the
            // rest, so it lands in [0.2, 0.5].
            angles[0] = Random.Range(0.25f, 0.4f);
            angles[1] = Random.Range(0.25f, 0.4f);
            angles[2] = 1 - angles[0] - angles[1];

            // The integer overload is used, so the rotation is a whole number of degrees from 0 to
            // 359.
            float randomAngle = Random.Range(0, 360);

            float[] baseAngles = new float[3];
            // Angles are in degrees; for example, shares of 0.3 and 0.3 give 54°, 162° and 306°.
            baseAngles[0] = angles[0] * .5f * 360;
            baseAngles[1] = (angles[0] + angles[1] * .5f) * 360;
            baseAngles[2] = (1 - angles[1] * .5f) * 360;

            float[] distances = new float[3];
            for (int i = 0; i < distances.Length; i++) 
                distances[i] = Random.Range(InnerRadius,OuterRadius) * mainCamera.orthographicSize;

            for (int i = 0; i < baseAngles.Length; i++)
            {
                Vector3 dir = Quaternion.Euler(0,0,randomAngle + baseAngles[i]) * new Vector3(distances[i] ,0, 0);
                Trap.Points[i].transform.position = trapPos + dir;
            }
            
            CalculateRadii(Trap.Points);

            foreach (CursorTrapPoint point in Trap.Points)
            {
                // The integer Random.Range excludes its upper bound, so the index is valid, but an
                // empty array throws.
                point.SetSprite(StopPointsSprites[Random.Range(0, StopPointsSprites.Length)]);
                point.transform.rotation = Quaternion.Euler(0,0,Random.Range(0, 180));
            }
            
            Trap.IsActive = true;
        }

        private void EnsureInScreenBounds(UnityEngine.Camera mainCamera)
        {
            Vector3 position = transform.position;
            Vector3 rightUp = mainCamera.ViewportToWorldPoint(new Vector3(1,1,0));
            Vector3 leftBottom = mainCamera.ViewportToWorldPoint(new Vector3(0,0,0));

            // The margin is 1.2 times the largest point distance; for example, OuterRadius 0.6 and
            // size 5 give 3.6.
            float outerPointDistFromCenter = OuterRadius * mainCamera.orthographicSize * 1.2f;
            
            // Each axis is pushed inside by the margin. If the view is narrower than twice the
            // margin, the later left or bottom check wins.
            if (position.x + outerPointDistFromCenter > rightUp.x) 
                position.x = rightUp.x - outerPointDistFromCenter;

            if (position.x - outerPointDistFromCenter < leftBottom.x)
                position.x = leftBottom.x + outerPointDistFromCenter;
            
            if (position.y + outerPointDistFromCenter > rightUp.y) 
                position.y = rightUp.y - outerPointDistFromCenter;

            if (position.y - outerPointDistFromCenter < leftBottom.y) 
                position.y = leftBottom.y + outerPointDistFromCenter;

            transform.position = position;
        }

        private void CalculateRadii(System.Collections.Generic.List<CursorTrapPoint> points)
        {
            float maxDistance = 0;
            int maxPointIndex = 0;

            Vector3[] distances = new Vector3[points.Count];
            
            // For each point, x and y hold the distances to its left and right neighbours and z
            // their difference. The most lopsided point (index 0 if all are equal) gets the mean
            // of x and y as its radius.
            for (int i = 0; i < 3; i++)
            {
                distances[i] = AdjacentRadius(points, i);
                if (distances[i].z > maxDistance)
                {
                    maxDistance = distances[i].z;
                    maxPointIndex = i;
                }
            }
            
            points[maxPointIndex].Radius = Mathf.Lerp(distances[maxPointIndex].x, distances[maxPointIndex].y, .5f);
            
            int bigPointIndex;
            int lowPointIndex;

            // The neighbour on the closer side becomes the big point and the other becomes the low
            // point. For example, with A (3, 2, 1), B (2, 4, 2) and C (4, 3, 1), B gets 3. Its
            // closer left neighbour A gets min(3, 2) × 0.7 = 1.4, and C gets max(4, 3) × 1.3 =
            // 5.2.
            if (distances[maxPointIndex].x < distances[maxPointIndex].y)
            {
                bigPointIndex = LeftIndex(maxPointIndex);
                lowPointIndex = RightIndex(maxPointIndex);
            }
            else
            {
                bigPointIndex = RightIndex(maxPointIndex);
                lowPointIndex = LeftIndex(maxPointIndex);
            }
            
            points[bigPointIndex].Radius = 
                Mathf.Min(distances[bigPointIndex].x, distances[bigPointIndex].y) * .7f;
            
            
            // When even the most lopsided point is within MinRadiusDiff of even, the low point
            // moves 10% farther from the generator.
            if (distances[maxPointIndex].z < MinRadiusDiff)
            {
                Vector3 dir = points[lowPointIndex].transform.position - transform.position;
                points[lowPointIndex].transform.position = transform.position + dir.normalized * dir.magnitude * 1.1f;
            }

          
            // This uses the distances measured before that move.
            points[lowPointIndex].Radius = 
                Mathf.Max(distances[lowPointIndex].x, distances[lowPointIndex].y) * 1.3f;
        }

        /// <summary>
        /// Neighbours wrap around the list: the left of 0 is the last point, and the right of the
        /// last point is 0.
        /// </summary>
        private int LeftIndex(int current) => current == 0 ? current = Count - 1 : --current;
        private int RightIndex(int current) => (++current) % Count;

        private Vector3 AdjacentRadius(System.Collections.Generic.List<CursorTrapPoint> points, int index)
        {
            Vector3 distances;

            Vector3 cur = points[index].transform.position;
            Vector3 left = points[LeftIndex(index)].transform.position;
            Vector3 right = points[RightIndex(index)].transform.position;

            distances = new Vector3((cur - left).magnitude, (cur - right).magnitude, 0);
            distances.z = Mathf.Abs(distances.x - distances.y);

            return distances;
        }
    }
}
