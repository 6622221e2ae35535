/*
 * Traps the player's cursor inside the circles of its trap points, each given by a Center and a
 * Radius. Once IsActive is set, it locks hero movement, makes the battle ignore loot and doors,
 * and activates every point. While active, Process pulls the cursor position, shifted by
 * CursorOffset, back into range of all points. It also places Overlay there and hands that spot to
 * every activated point. Update destroys the trap when no point stays activated or when the hero
 * dies, and OnDestroy unregisters it and undoes the lock.
 */
using System.Collections.Generic;
using CodeBase.View.Controllers.Hero;
using Gameplay.BehaviourModules.Objects.Traps.SnotTrap;
using UnityEngine;
using UnityEngine.Events;
using View.UI.Cursor;
using View.UI.Cursor.Processors;
using Zenject;
using Camera = UnityEngine.Camera;
using Random = UnityEngine.Random;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Traps.SnotTrap
{
    using Cursor = Assets.CodeBase.View.UI.Cursor;
    public class CursorTrap : MonoBehaviour, ICursorProcessor
    {
        private bool _isActive;
       
        public bool IsActive
        {
            get => _isActive;
            // Setting true runs Activate. Setting false only stops Process and Update; the hero
            // lock and the loot and door setting stay until OnDestroy.
            set
            {
                _isActive = value;
                if (_isActive) 
                    Activate();
                
            }
        }

        public SpriteRenderer Overlay;
        
        private Cursor _cursor;

        public UnityEvent OnTrapActivated;
        public UnityEvent OnTrapDestroyed;
        private HeroController _hero;
        private Assets.CodeBase.View.Controllers.Battle _battle;

        [Inject]
        private void Construct(Cursor cursor, HeroController heroController, Assets.CodeBase.View.Controllers.Battle battle)
        {
            _cursor = cursor;
            // The trap is registered at injection, before activation; Process returns false at
            // once until IsActive is set.
            _cursor.RegisterProcessor(this);
            _hero = heroController;
            _battle = battle;
        }

        private void Activate()
        {
            _isActive = true;
            
            OnTrapActivated?.Invoke();
            
            foreach (CursorTrapPoint point in Points) 
                point.Activate();

            _battle.IgnoreLootAndDoors(true);
            _hero.MovementLockedByDialogue = true;
        }
        
        public bool Process(
            NativeCursorData nativeCursorData,
            CustomCursorData cursorData)
        {
            if (!_isActive) 
                return false;

            Camera mainCamera = Camera.main;
            Vector3 point = mainCamera.ScreenToWorldPoint(Cursor.CursorPosition);

            // A NaN coordinate, here or from the clamping geometry below (for example a
            // zero-length projection), makes this call leave the overlay and the cursor unchanged.
            if (float.IsNaN(point.x) || float.IsNaN(point.y) || float.IsNaN(point.z)) 
                return false;

            // The offset point, not the raw cursor, is kept in range, and subtracting the offset
            // again gives the cursor position. For example, offset (0, 1) and a clamped point
            // (1.5, 1) put the cursor at (1.5, 0).
            Vector2 pointInRange = ClosestPointTo(point + CursorOffset);
            if (float.IsNaN(pointInRange.x) || float.IsNaN(pointInRange.y))
                return false;

            Overlay.transform.position = new Vector3(pointInRange.x, pointInRange.y, -2);
            cursorData.ScreenPosition = mainCamera.WorldToScreenPoint(new Vector3(pointInRange.x - CursorOffset.x, pointInRange.y - CursorOffset.y, -1));
            
            for (int i = 0; i < Points.Count; i++)
            {
                CursorTrapPoint trapPoint = Points[i];
                
                if (trapPoint.Activated) 
                    trapPoint.BoundTo(pointInRange);
            }

            // Process returns false on every path.
            return false;
        }

        private void Update()
        {
            if (!_isActive)
                return;

            bool someActivePoints = IsSomeActivePoints();

            if (someActivePoints)
            {
                Overlay.gameObject.SetActive(someActivePoints);
            }
            else
            {
                // Running out of activated points raises OnTrapDestroyed; a hero death below
                // destroys the trap without raising it.
                OnTrapDestroyed?.Invoke();
                Destroy(gameObject);
                return;
            }

            if (_hero.Affectable.IsDead)
                Destroy(gameObject);
        }

        private bool IsSomeActivePoints()
        {
            // An empty Points list yields false, so the trap destroys itself on its first active
            // frame.
            bool someActive = false;

            foreach (CursorTrapPoint point in Points)
            {
                if (point.Activated)
                    someActive = true;
            }

            return someActive;
        }

        public int PriorityValue = 98;

        public List<CursorTrapPoint> Points = new List<CursorTrapPoint>();
        
        /// <summary>
        /// Editor view of the choice InRangeOf3Circles would make at the mouse: it draws the two
        /// crossing points for the farthest point, then the mouse position in magenta. The cubes
        /// use whatever gizmo colour was set before.
        /// </summary>
        public void OnDrawGizmos()
        {
            if (Points.Count == 0)
                return;
            
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            int farthestPointIndex = FarthestPointIndex(point, Points);

            Vector2[] crossPoints =
                Points[farthestPointIndex].CrossPoints(Points[(farthestPointIndex+1) % Points.Count], Points[(farthestPointIndex+2) % Points.Count]);
            
            Gizmos.DrawWireCube(crossPoints[0], Vector3.one * 0.2f);
            Gizmos.DrawWireCube(crossPoints[1], Vector3.one * 0.2f);
        
            Gizmos.color = Color.magenta;
            Gizmos.DrawSphere(point, 0.1f);
        }

        public int Priority => PriorityValue;

        private void OnDestroy()
        {
            _cursor.UnregisterProcessor(this);
            _hero.MovementLockedByDialogue = false;
            _battle.IgnoreLootAndDoors(false);
        }

        public Vector3 CursorOffset = Vector3.zero;

        private Vector2 ClosestPointTo(Vector3 cursor)
        {
            // InRange refills _outRangePoints, and the switch below reads its count to choose how
            // the point is pulled back.
            if (InRange(cursor, _outRangePoints))
                return cursor;

            switch (_outRangePoints.Count)
            {
                case 3:
                    return InRangeOf3Circles(cursor);

                case 2:
                {
                    CursorTrapPoint point1 = _outRangePoints[0];
                    CursorTrapPoint point2 = _outRangePoints[1];
                
                    return InRangeOf2Circles(cursor,
                        point1.Center, point1.Radius, 
                        point2.Center, point2.Radius);
                }
                
                case 1:
                    return InRangeOfCircle(cursor, _outRangePoints[0].Center, _outRangePoints[0].Radius);
                    
                // Only counts above three reach here, and they leave the point unchanged.
                default:
                    return cursor;
            }
        }

        private Vector2 InRangeOfCircle(Vector3 cursor, Vector2 center, float radius)
        {
            // Lerping from the centre toward the cursor by radius / distance lands on the circle.
            // For example, centre (0, 0), radius 2 and cursor (4, 0) give t = 0.5 and the point
            // (2, 0). Vector2.Lerp clamps t to 1, so a point already inside stays where it is.
            return Vector2.Lerp(center, cursor, radius / (cursor.XY() - center).magnitude);
        }

        private Vector2 InRangeOf2Circles(Vector2 point, Vector2 c1, float r1, 
            Vector2 c2, float r2)
        {
            Vector2[] crossPoints = CursorTrapPoint.CrossPointOf2Circles(c1, r1, c2, r2);

            // Each circle proposes a point on its own arc of the overlap's boundary, and the
            // proposal closer to the input wins.
            Vector2 place1 = PointOnCurve(point, c1, r1, c2, r2, crossPoints);
            Vector2 place2 = PointOnCurve(point, c2, r2, c1, r1, crossPoints);

            return (place2 - point).sqrMagnitude < (place1 - point).sqrMagnitude
                ? place2
                : place1;
        }

        private Vector2 PointOnCurve(Vector2 point, Vector2 c1, float r1, Vector2 c2, float r2, Vector2[] crossPoints)
        {
            // A quarter of the squared chord length, which is the squared half-chord h².
            float crossPointDistSqr = (crossPoints[0] - crossPoints[1]).sqrMagnitude / 4;
            // r2² − h² is the squared distance from c2 to the chord's midpoint. So this is true
            // when c1 is closer to c2 than that midpoint is, and the angle test below is then
            // inverted.
            bool isFlipped = (c1 - c2).sqrMagnitude < (r2 * r2) - crossPointDistSqr;

            // Inside the angle (after any inversion) the point is projected onto circle 1;
            // otherwise it snaps to the nearer crossing point.
            if (PointInsideAngle(c1, point, crossPoints[0], crossPoints[1]) ^ isFlipped)
            {
                return Vector2.Lerp(c1, point, r1 / (point - c1).magnitude);
            }

            return (crossPoints[0]-point).sqrMagnitude < (crossPoints[1] - point).sqrMagnitude
                ? crossPoints[0]
                : crossPoints[1];
        }

        /// <summary>
        /// Compares angles from acos of dot products, and the sum check rejects directions on the
        /// far side. For example, rays at 0° and 90° contain 30° (30 + 60 = 90) but not 200°.
        /// Because acos never exceeds 180°, only the smaller angle between the rays counts as
        /// inside, which is what isFlipped compensates for.
        /// </summary>
        private static bool PointInsideAngle(Vector2 center, Vector2 point, Vector2 anglePoint1, Vector2 anglePoint2)
        {
            Vector2 angle1 = (anglePoint1 - center).normalized;
            Vector2 angle2 = (anglePoint2 - center).normalized;

            float angle1With2 = Mathf.Acos(Vector2.Dot(angle1, angle2));

            Vector2 dir = (point - center).normalized;

            float angle1ToPoint = Mathf.Acos(Vector2.Dot(angle1, dir));
            float angle2ToPoint = Mathf.Acos(Vector2.Dot(angle2, dir));

            return angle1With2>angle1ToPoint && angle1With2 > angle2ToPoint && Mathf.Abs(angle1ToPoint + angle2ToPoint - angle1With2) < 0.0001f;
        }

        private Vector2 InRangeOf3Circles(Vector3 cursor)
        {
            // Works with the circle whose edge the cursor is farthest outside, using the crossing
            // points that CrossPoints returns for it and the next two points in list order.
            int indexToExclude = FarthestPointIndex(cursor, Points);
            CursorTrapPoint excludedPoint = Points[indexToExclude];
            
            Vector2[] crossPoints =
                Points[indexToExclude].CrossPoints(Points[(indexToExclude+1) % Points.Count], Points[(indexToExclude+2) % Points.Count]);
            
            Vector2 dir1 = (crossPoints[0] - excludedPoint.Center).normalized;
            Vector2 dir2 = (crossPoints[1] - excludedPoint.Center).normalized;
        
            float dir1ToDir2 = Mathf.Acos(Vector2.Dot(dir1, dir2));
            
            Vector2 dirToCursor = (cursor.XY() - excludedPoint.Center);
            Vector2 norToCursor = dirToCursor.normalized;
        
            float dir11ToCalcPos = Mathf.Acos(Vector2.Dot(dir1, norToCursor));
            float dir2ToCalcPos = Mathf.Acos(Vector2.Dot(dir2, norToCursor));
        
            // If the cursor's direction lies within the angle between the two crossing points, the
            // point is projected onto the excluded circle; otherwise it snaps to the nearer
            // crossing point. Unlike PointInsideAngle, there is no sum check here.
            if (dir1ToDir2 > dir11ToCalcPos && dir1ToDir2 > dir2ToCalcPos)
            {
                Vector2 pointInRange = Vector2.Lerp(excludedPoint.Center, cursor, excludedPoint.Radius / dirToCursor.magnitude);
                return pointInRange;
            }
            else 
            {
                return (cursor.XY()-crossPoints[0]).magnitude < (cursor.XY()- crossPoints[1]).magnitude
                    ? crossPoints[0]
                    : crossPoints[1];
            }
        }

        private bool InRange(Vector3 cursor, List<CursorTrapPoint> outRangePoints)
        {
            // The list is a field reused by every call, so its contents are valid only until the
            // next InRange.
            outRangePoints.Clear();
            
            for (int i = 0; i < Points.Count; i++)
            {
                CursorTrapPoint point = Points[i];
                if (!point.InRange(cursor))
                    outRangePoints.Add(point);
            }

            return outRangePoints.Count == 0;
        }

        private static int FarthestPointIndex(Vector3 cursor, List<CursorTrapPoint> points)
        {
            int farthestPointIndex = 0;
            // Ranks points by distance to the centre minus the radius, which is negative when
            // inside. For example, from cursor (0, 0), a point at (3, 0) with radius 1 scores 2
            // and one at (0, 5) with radius 2 scores 3, so the second wins. Ties keep the lower
            // index, and an empty list throws.
            float maxDistance = (cursor.XY() - points[0].Center).magnitude - points[0].Radius;

            for (int p = 1; p < points.Count; p++)
            {
                float sqrDist = (cursor.XY() - points[p].Center).magnitude -  points[p].Radius;

                if (maxDistance < sqrDist)
                {
                    maxDistance = sqrDist;
                    farthestPointIndex = p;
                }
            }

            return farthestPointIndex;
        }

        private List<CursorTrapPoint> _outRangePoints = new List<CursorTrapPoint>(3);
      
    }
}
