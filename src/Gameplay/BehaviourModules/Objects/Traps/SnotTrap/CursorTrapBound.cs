/*
 * Lays out a strand of fixed Length between two points as 15 sampled points, then moves the child
 * transforms onto them. If the points are at least Length apart, the strand is a straight line. If
 * their x values differ by less than 0.1, it hangs in a V shape. Otherwise it follows a catenary
 * fitted to the arc length. Points may be built starting from the other end and are then reversed,
 * so index 0 always sits at from. Each child is rotated toward the next one, and the last child
 * copies the rotation of the one before it. This needs at least 2 children and at most 15.
 */
using System;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Traps.SnotTrap
{
    public class CursorTrapBound : MonoBehaviour
    {
        /// <summary>
        /// Tolerance used for the taut-strand test, the solver's stopping test and the smallest
        /// sampling step.
        /// </summary>
        const double Precision = 1e-3;
        const int Number = 15;
        readonly Vector3[] _points = new Vector3[Number];
        public float Length = 1;

        public void Layout(Vector2 from, Vector2 to)
        {
            var vector = to - from;

            bool invertedX = false;

            // A gap within 0.001 of Length is treated as taut.
            if (vector.magnitude + Precision >= Length)
            {
                Straight(from, to);
            }
            else if (Mathf.Abs(to.x - from.x) < 1e-1)
            {
                invertedX = Linear(from, to, Length);
            }
            else
            {
                Vector2 p1;
                Vector2 p2;

                // Curve expects its first point to be on the left; after swapping, the points are
                // reversed back at the end.
                if (from.x < to.x)
                {
                    p1 = from;
                    p2 = to;
                }
                else
                {
                    p1 = to;
                    p2 = from;
                    invertedX = true;
                }

                Curve(p1, p2, Length);
            }

            if (invertedX)
            {
                InvertPoints();
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                // z is cleared before positioning, so every child sits on the z = 0 plane.
                _points[i].z = 0;
                transform.GetChild(i).position = _points[i];
            }

            for (int i = 0; i < transform.childCount - 1; i++)
            {
                var point = transform.GetChild(i);
                float angle = Angle(transform.GetChild(i + 1).position - transform.GetChild(i).position);
                point.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }

            transform.GetChild(transform.childCount - 1).rotation = transform.GetChild(transform.childCount - 2).rotation;
        }

        static float Angle(Vector3 direction)
        {
            return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        }

        void Straight(Vector2 p1, Vector2 p2)
        {
            // The 14 gaps are equal. For example, (0,0) to (14,0) places a point at each whole x
            // from 0 to 14.
            var step = (p2 - p1) / (Number - 1);

            var p = p1;

            _points[0] = p;

            for (int i = 1; i < _points.Length; i++)
            {
                p += step;

                _points[i] = p;
            }
        }

        void InvertPoints()
        {
            for (int i = 0; i < _points.Length / 2; i++)
            {
                (_points[i], _points[_points.Length - i - 1]) = (_points[_points.Length - i - 1], _points[i]);
            }
        }

        /// <summary>
        /// Makes a V shape. From the lower end it drops half of the slack (length minus dy), then
        /// climbs to the higher end. For length 14 and dy 4, the step is 1 and the slack is 10.
        /// Points 1 to 5 drop 1 each below the lower end. Points 14 down to 6 start at the higher
        /// end and drop 1 each, so point 6 ends 4 below the lower end. Both legs meet, and x
        /// advances evenly by stepX. It returns true when the second argument was the lower end, so
        /// the caller reverses the points.
        /// </summary>
        bool Linear(Vector2 p1, Vector2 p2, float length)
        {
            float step = (length / (Number - 1));

            float dy = Math.Abs(p1.y - p2.y);

            float restLength = length - dy;

            int stepsNumber = (int)Math.Round(restLength / 2 / step);

            bool invertedX;
            
            Vector2 from, to;

            if (p1.y < p2.y)
            {
                from = p1;
                to = p2;
                invertedX = false;
            }
            else
            {
                from = p2;
                to = p1;
                invertedX = true;
            }

            float stepX = (to.x - from.x) / (Number - 1);

            Vector2 p = from;

            // The descent step is recomputed so that the rounded number of steps covers exactly
            // half of the slack.
            step = restLength / 2 / stepsNumber;

            _points[0] = (from);

            for (int i = 0; i < stepsNumber; i++)
            {

                p.x += stepX;
                p.y -= step;

                _points[i + 1] = p;
            }

            // The second leg covers the height difference plus the other half of the slack.
            float dx = length - restLength / 2;

            int rest = (Number - stepsNumber - 1);

            p = to;

            step = dx / rest;

            for (int i = 0; i < rest; i++)
            {
                _points[Number - i - 1] = p;

                p.x -= stepX;
                p.y -= step;
            }

            return invertedX;
        }

        /// <summary>
        /// Fits y = a·cosh((x − h)/a) + v through p1 and p2 with arc length l, then walks along it
        /// in small x steps. It places a point each time the accumulated chord length reaches l/14.
        /// If the strand is taut or the solver fails, it returns early and the previous contents of
        /// _points stay as they are.
        /// </summary>
        void Curve(Vector2 p1, Vector2 p2, float l)
        {
            var dPosition = p2 - p1;

            if (dPosition.magnitude + Precision > l)
                return;

            var a = CalcA(l, dPosition.y, dPosition.x);

            if (a == 0)
                return;
            // h and v shift the catenary so that it passes through both endpoints once a is known.
            var h = p1.x + p2.x - a * Math.Log((l + dPosition.y) / (l - dPosition.y));
            h /= 2;

            var v = p1.y + p2.y - l * Coth(dPosition.x / 2 / a);
            v /= 2;

            // The number of sub-steps grows as the strand gets slacker relative to its width,
            // which keeps the chord sum close to the arc length.
            int number = (int)(l / dPosition.x * Number * 10);

            double dx = Math.Max(dPosition.x / number, Precision);
            double pointSpacing = l / (Number - 1);
            double accumulatedDistance = 0;

            double py = p1.y;
            double px = p1.x;
            _points[0] = p1;

            for (int i = 1; i < Number - 1;)
            {
                var nx = px + dx;
                var ny = CurveFunction(nx, a, h, v);
                var dy = Magnitude(px - nx, py - ny);

                accumulatedDistance += dy;

                if (accumulatedDistance > pointSpacing)
                {
                    // Overshoot past the spacing is removed by moving back along the last sub-step
                    // by the fraction it exceeded. The next walk then starts from the placed
                    // point.
                    var lerpIndex = (accumulatedDistance - pointSpacing) / dy;
                    px = Lerp(nx, px, lerpIndex);
                    py = Lerp(ny, py, lerpIndex);

                    _points[i] = new Vector3((float)px, (float)py, 0);

                    i++;
                    accumulatedDistance = 0;
                }
                else
                {
                    px = nx;
                    py = ny;
                }
            }

            // The last point is set to p2 exactly instead of being sampled.
            _points[Number - 1] = p2;
        }

        static double Lerp(double a, double b, double t)
        {
            return a + (b - a) * t;
        }

        static double Magnitude(double x, double y)
        {
            return Math.Sqrt(x * x + y * y);
        }

        static double RightSide(double dx, double a)
        {
            return a * Math.Sinh(dx / 2 / a);
        }

        static double CurveFunction(double x, double a, double h, double v)
        {
            return a * Math.Cosh((x - h) / a) + v;
        }

        /// <summary>
        /// Solves 2a·sinh(dx/2a) = √(l² − dy²) for a by bisection. RightSide falls as a grows, so
        /// the upper bound is doubled until it drops to the target, and the search then narrows
        /// between 0.0001 and that bound. It returns 0 if 100 steps end without the result coming
        /// within Precision of the target.
        /// </summary>
        static double CalcA(double l, double dy, double dx)
        {
            double target = Math.Sqrt(l * l - dy * dy) / 2;

            double lowerSearchLimit = 0.0001;

            double x = dx / 2;

            while (RightSide(dx, x) > target)
            {
                x *= 2;
            }

            for (int i = 0; i < 100; i++)
            {
                double middle = (x + lowerSearchLimit) / 2;

                double result = RightSide(dx, middle);

                if (Math.Abs(result - target) < Precision)
                    return middle;

                // A result above the target means a is still too small, so the lower limit moves
                // up.
                if (result > target)
                    lowerSearchLimit = middle;
                else
                    x = middle;
            }

            Debug.LogError($" Cant calc a: L={l}, dy={dy} dx={dx} " + new Vector2((float)dx, (float)dy).magnitude);
            return 0;
        }

        static double Coth(double x)
        {
            return (Math.Pow(Math.E, 2 * x) + 1) / (Math.Pow(Math.E, 2 * x) - 1);
        }

        void OnDrawGizmos()
        {
            var first = Color.red;
            var last = Color.green;

            for (int i = 0; i < _points.Length; i++)
            {
                // Gizmo spheres shade from red at the first point to green at the last point.
                Gizmos.color = Color.Lerp(first, last, (float)(i + 1) / _points.Length);
                Gizmos.DrawSphere(_points[i], 0.05f);
            }
        }
    }
}
