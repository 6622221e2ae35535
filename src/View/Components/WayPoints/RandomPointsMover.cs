/*
 * Moves a target transform forever along a looping cubic Bezier path through random points inside
 * a Width by Height rectangle centred on this object. Generate creates the local points and
 * per-point tangent offsets, which are kept in serialized fields. Play shuffles the points and
 * builds the Bezier control array relative to the current position. It then starts a speed-based,
 * linear, endlessly looping DOTween path.
 */
using DG.Tweening;
using UnityEngine;

namespace View.Components.WayPoints
{
    public class RandomPointsMover:MonoBehaviour
    {
        public int Count = 10;
        public float Width;
        public float Height;

        public float Speed = 0.2f;
        public bool PlayOnStart = true;

        public Transform TransformToMove;

        [SerializeField]
        private Vector3[] _points = new Vector3[0];
        [SerializeField]
        private Vector3[] _dirs = new Vector3[0];
        
        private void Start()
        {
            if(PlayOnStart)
            {
                Play();
            }
        }

        private void Generate()
        {
            _points = new Vector3[Count];
            for(int i=0; i<Count; i++)
            {
                _points[i] = RandomPoint();

                if(i > 0)
                {
                    var dir = _points[i - 1] - _points[i];
                    // Caps each step at a quarter of Width. Example: with Width 8, a new point 5
                    // away gives clipT 0.4, which pulls it to 2 units from the previous point. A
                    // clipT of 1 or more leaves the point where it was rolled. Play shuffles the
                    // points later, so this spacing holds only in the generated order.
                    var clipT = Width / 4 / dir.magnitude;
                    if(clipT < 1)
                    {
                        _points[i] = Vector3.Lerp(_points[i-1], _points[i], clipT);
                    }
                }
            }

            _dirs = new Vector3[Count];

            for(int i = 0; i < Count; i++)
            {
                // Each tangent offset has a random direction and a length of 0.2 × Width.
                _dirs[i] = (new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0)).normalized * Width * 0.2f;
            }
        }

        public void Play()
        {
            Shuffle(_points);
            // Holds three entries per segment: the segment's end waypoint, a control point offset
            // from the previous waypoint, and one offset from the end waypoint. Count segments run
            // through the shuffled points, and the last one closes the loop.
            Vector3[] bezierPoints = new Vector3[Count * 3];
            var position = transform.position;

            // Snaps the target to shuffled point 0, where the path starts, since the first group
            // ends at point 1.
            TransformToMove.position = _points[0] + position;

            for(int i = 0; i < Count-1; i++)
            {
                bezierPoints[i * 3    ] = position + _points[i + 1];
                bezierPoints[i * 3 + 1] = position + _points[i] - _dirs[i];
                bezierPoints[i * 3 + 2] = position + _points[i + 1] + _dirs[i + 1];
            }

            // The closing group runs from the last point back to point 0 and uses the same control
            // layout as the others.
            var l = (Count - 1) * 3;
            bezierPoints[l    ] = position + _points[0];
            bezierPoints[l + 1] = position + _points[Count - 1] - _dirs[Count - 1];
            bezierPoints[l + 2] = position + _points[0] + _dirs[0];

            // Kills any running tween so that replaying does not stack paths.
            TransformToMove.DOKill();
            // SetSpeedBased makes Speed a rate along the path instead of a duration, and
            // SetLoops(-1) repeats it without end.
            TransformToMove.DOPath(bezierPoints, Speed, PathType.CubicBezier, PathMode.Full3D, 30, Color.cyan)
                .SetSpeedBased().SetEase(Ease.Linear).SetLoops(-1);                
        }

        private void Shuffle(Vector3[] points)
        {
            // Fisher-Yates shuffle: each slot swaps with a random slot at or after it, since
            // Random.Range with int bounds excludes the upper bound.
            for (var t = 0; t < points.Length - 1; t++)
            {
                var r = Random.Range(t, points.Length);
                (points[t], points[r]) = (points[r], points[t]);
            }
        }

        private Vector3 RandomPoint()
        {
            return new Vector3(Random.Range(-Width/2, Width/2), Random.Range(-Height/2, Height/2), 0);
        }

        private void OnDrawGizmosSelected()
        {
            var position = transform.position;
            Gizmos.color = Color.magenta;
            // Magenta outlines the sampling area. White marks the stored points in order, and red
            // marks each tangent offset from its point.
            Gizmos.DrawWireCube(transform.position, new Vector3(Width, Height, 0));
            Gizmos.color = Color.white;

            for(int i = 0; i < _points.Length; i++)
            {
                var p1 = _points[i];
                Gizmos.DrawSphere(position + p1, Width * 0.01f);
                if(i > 0)
                {
                    Gizmos.DrawLine(_points[i - 1] + position, position + _points[i]);
                }
            }
            Gizmos.color = Color.red;

            for(int i = 0; i < _dirs.Length; i++)
            {
                var p1 = _dirs[i];
                Gizmos.DrawSphere(position + p1 + _points[i], Width * 0.01f);
                Gizmos.DrawLine(position + p1 + _points[i], position + _points[i]);
            }
        }
    }
}
