/*
 * Anchor of the snot trap tied to an enemy. It holds a radius that counts positions as in range,
 * lays out its strand from its centre and finds where its circle crosses the circles of two other
 * points. Activate shows the point, its parent's hit detector and the strand, and sets the strand
 * Length to Radius / StretchRatio. When the parent monster is killed, the destroy effect is
 * detached and shown at the point, the strand is hidden and the sprite is disabled. The kill
 * handler is added on Start and removed in OnDisabled.
 */
using CodeBase.Gameplay.BehaviourModules;
using DG.Tweening;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers.Enemies;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Traps.SnotTrap
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class CursorTrapPoint : EnemyDependant
    {
        
        [SerializeField] SpriteRenderer _spriteRenderer;
        public CursorTrapBound CursorTrapBound;

        public bool _activated;
        Vector2[] _cross;
        public GameObject DestroyFx;

        [HideInInspector]
        public float Radius = 1;
        public float StretchRatio = 1.1f;

        public bool Activated => _activated;

        protected override void OnStart()
        {
            base.OnStart();

            Parent.MonsterKilled += OnPointKilled;
        }

        void OnPointKilled(MonsterKilledArgs obj)
        {
            // The effect is unparented so that it no longer follows this object's transform, then
            // it is placed at the point.
            DestroyFx.transform.SetParent(null, true);

            DestroyFx.transform.position = transform.position;

            DestroyFx.SetActive(true);

            Deactivate();

            _spriteRenderer.enabled = false;
        }

        public void BoundTo(Vector2 to)
        {
            CursorTrapBound.Layout(Center, to);
        }

        public void Activate()
        {
            _activated = true;
            this.ActivateGameObject();
            Parent.HitDetector.ActivateGameObject();
            CursorTrapBound.ActivateGameObject();
            // For example, Radius 1 and StretchRatio 1.1 give a Length of about 0.909. A target
            // farther away than that produces a straight, taut strand.
            CursorTrapBound.Length = Radius / StretchRatio;
        }

        void Deactivate()
        {
            _activated = false;
            CursorTrapBound.DeactivateGameObject();
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            
            Parent.MonsterKilled -= OnPointKilled;
        }

        void OnDrawGizmos()
        {
            Gizmos.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            Gizmos.DrawWireSphere(transform.position, Radius);

            if (_cross == null || _cross.Length < 2)
                return;

            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(_cross[0], 0.05f);
            Gizmos.DrawWireSphere(_cross[1], 0.05f);
        }

        public bool InRange(Vector3 position)
        {
            
            // A point that is not activated counts every position as in range, so it never
            // restricts the choice.
            if (_activated == false)
                return true;

            return (position.XY() - transform.position.XY()).magnitude < Radius;
        }

        public void SetSprite(Sprite sprite)
        {
            _spriteRenderer.sprite = sprite;
        }

        public Vector2 Center => transform.position.XY();

        /// <summary>
        /// For each neighbour, it intersects this circle with that neighbour's circle and keeps the
        /// intersection that lies in range of the other neighbour, or the second intersection
        /// otherwise. The pair is also stored for the gizmos.
        /// </summary>
        public Vector2[] CrossPoints(CursorTrapPoint p1, CursorTrapPoint p2)
        {
            Vector2[] point1 = CrossPointOf2Circles(Center, Radius, p1.Center, p1.Radius);

            Vector2[] point2 = CrossPointOf2Circles(Center, Radius, p2.Center, p2.Radius);

            Vector2 cross1 = p2.InRange(point1[0]) ? point1[0] : point1[1];

            Vector2 cross2 = p1.InRange(point2[0]) ? point2[0] : point2[1]; ;

            _cross = new Vector2[] { cross1, cross2 };

            return _cross;
        }

        /// <summary>
        /// D is the distance between the centres, K is the distance from c1 along the line of
        /// centres to the common chord, and H is half the chord. For example, c1 (0,0), c2 (1,0)
        /// and both radii 1 give K 0.5 and H ≈ 0.866, so the points are (0.5, −0.866) and (0.5,
        /// 0.866). Circles that do not meet make the square root negative, which gives NaN, and
        /// equal centres divide by zero.
        /// </summary>
        public static Vector2[] CrossPointOf2Circles(Vector2 c1, float r1, Vector2 c2, float r2)
        {
            float D = Mathf.Sqrt((c1.x - c2.x) * (c1.x - c2.x) +
                                (c1.y - c2.y) * (c1.y - c2.y));

            float K = (r1 * r1 - r2 * r2 + D * D) / (2 * D);

            float H = Mathf.Sqrt(r1 * r1 - K * K);



            float P1x = K / D * (c2.x - c1.x) + H / D * (c2.y - c1.y) + c1.x;
            float P2x = K / D * (c2.x - c1.x) - H / D * (c2.y - c1.y) + c1.x;

            float P1y = K / D * (c2.y - c1.y) - H / D * (c2.x - c1.x) + c1.y;
            float P2y = K / D * (c2.y - c1.y) + H / D * (c2.x - c1.x) + c1.y;

            return new Vector2[] { new Vector2(P1x, P1y), new Vector2(P2x, P2y) };
        }
    }
}
