/*
 * Wraps Unity 2D physics queries used for targeting: circle overlaps around a point, zero-length
 * linecasts at a point, and ray, cone and box casts along the cursor shield's move direction. Hits
 * are turned into entity ids through a collision registry or into front-orderable components. When
 * several are hit, the one with the highest front order wins. Every query writes into two shared
 * preallocated buffers, so the results of one call hold only until the next cast on the same
 * instance, and lazy sequences read those buffers while being enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Abstract;
using static Assets.CodeBase.View.Controllers.Battle;
using Entitas;
using Infrastructure.Injection;
using UnityEngine;

namespace Gameplay.GamePhysics
{
    public class PhysicsCast : IPhysicsCast
    {
        private readonly LazyResolve<ICollisionRegistry> _collisionRegistry;
        /// <summary>
        /// Capacity caps how many results a cast can report: at most 32 colliders per overlap and
        /// 16 hits per ray or box cast; the NonAlloc calls drop any extra hits.
        /// </summary>
        private readonly Collider2D[] _overlaps = new Collider2D[32];
        private readonly RaycastHit2D[] _hits = new RaycastHit2D[16];

        public PhysicsCast(LazyResolve<ICollisionRegistry> collisionRegistry)
        {
            _collisionRegistry = collisionRegistry;
        }

        public AttackEntity FrontAttackInRadius(Vector2 worldPos, float aoe)
        {
            return FrontAttackInRadius(worldPos, aoe, LayerMaskForBlock());
        }

        public HashSet<int> TargetsInRadius(Vector3 worldPos, float aoe, int layerMask,
            ICollisionRegistry collisionRegistry, HashSet<int> buffer)
        {
            // aoe is divided by 100 to get world units, e.g. an aoe of 150 gives a radius of 1.5.
            var radius = aoe / 100;
            DrawDebug(worldPos, radius, 1f);
            // The buffer is cleared first, so when nothing is hit the caller's set is returned
            // empty.
            buffer.Clear();
            
            var hitCount = Physics2D.OverlapCircleNonAlloc(worldPos, radius, _overlaps, layerMask);
            if (hitCount <= 0)
                return buffer;

            for (var i = 0; i < hitCount; i++)
            {
                // Take maps a collider's instance id to an entity id, with int.MinValue meaning
                // unregistered; the set also drops duplicates when one entity owns several
                // colliders.
                var found = collisionRegistry.Take(_overlaps[i].GetInstanceID());
                if (found != int.MinValue)
                {
                    buffer.Add(found);
                }
            }

            return buffer;
        }

        /// <summary>
        /// Ordering runs only when the result is enumerated, and ByFrontOrder writes each entity's
        /// FrontOrder component while sorting.
        /// </summary>
        public IEnumerable<GameEntity> FrontOrderedTargets(Vector3 worldPosition, IGroup<GameEntity> hittables)
        {
            return HitTargets(worldPosition, hittables, LayerMaskForOffence())
                .OrderByDescending(ByFrontOrder);
        }

        public GameEntity FrontMostTarget(Vector3 worldPosition, IGroup<GameEntity> hittables)
        {
            return HitTargets(worldPosition, hittables, LayerMaskForOffence())
                .OrderByDescending(ByFrontOrder).FirstOrDefault();
        }

        public GameEntity FrontMostTarget(Vector3 worldPosition, IGroup<GameEntity> hittables, int layerMask)
        {
            return HitTargets(worldPosition, hittables, layerMask)
                .OrderByDescending(ByFrontOrder).FirstOrDefault();
        }

        /// <summary>
        /// The body is an iterator, so the raycast happens at first enumeration, not at the call; a
        /// target is yielded for each hit whose collider is that entity's hit-detector collider.
        /// </summary>
        public IEnumerable<GameEntity> HitTargets(Vector2 worldPos, IGroup<GameEntity> hittables, int layerMask)
        {
            var hitCount = Raycast(worldPos, layerMask);
            foreach (var target in hittables)
            foreach (var hit in _hits.Take(hitCount).Where(hit => hit.collider == target.hitDetector.Collider))
                yield return target;
        }

        public int LayerMaskForBlock()
        {
            // Only the HurtBox layer, used by the attack lookup in FrontAttackInRadius.
            return 1 << LayerMask.NameToLayer("HurtBox");
        }

        public int LayerMaskForOffence()
        {
            return CommonLayerMask()
                   | 1 << LayerMask.NameToLayer("Enemy")
                   | 1 << LayerMask.NameToLayer("EnemyIgnoreBlock");
        }

        public int Raycast(Vector2 worldPos, int layerMask)
        {
            // Start and end are the same point, making this a zero-length cast at worldPos; the
            // returned count bounds how much of _hits callers read.
            return Physics2D.LinecastNonAlloc(worldPos, worldPos, _hits, layerMask);
        }

        private IAffectableContainer FrontTarget(Vector2 worldPos, float aoe, int layerMask)
        {
            var radius = aoe / 100;
            DrawDebug(worldPos, radius, 1f);
            var hitCount =
                Physics2D.OverlapCircleNonAlloc(worldPos, radius, _overlaps, layerMask);
            if (hitCount <= 0)
                return null;

            // The winner is a front-orderable's instance id, which is then resolved to its
            // affectable container; any step that fails returns null.
            var frontMostTargetId = FrontMost(_overlaps, hitCount);
            if (frontMostTargetId == int.MinValue)
                return null;

            if (!AffectableRegister.TryGetValue(frontMostTargetId, out var frontmost))
                return null;

            return frontmost;
        }

        private AttackEntity FrontAttackInRadius(Vector2 worldPos, float aoe, int layerMask)
        {
            var radius = aoe / 100;
            DrawDebug(worldPos, radius, 1f);
            var hitCount =
                Physics2D.OverlapCircleNonAlloc(worldPos, radius, _overlaps, layerMask);
            if (hitCount <= 0)
                return null;

            return FrontMostAttack(_overlaps, hitCount);
        }

        private int FrontMost(Collider2D[] colliders, int hitCount)
        {
            if (hitCount == 0)
                return int.MinValue;

            // Starting from 0 means only an order above 0 can win, and on equal orders the earlier
            // collider is kept; e.g. orders 0, 3, 3, 5 pick the 5.
            var maxOrder = 0;
            var foundEntityId = int.MinValue;
            
            for (var i = 0; i < hitCount; i++)
            {
                // The component is looked up on the collider's object or its parents.
                var orderable = colliders[i].GetComponentInParent<Abstract.IFrontOrderable>();
                if (orderable.Order > maxOrder)
                {
                    maxOrder = orderable.Order;
                    foundEntityId = orderable.InstanceId;
                }
            }

            return foundEntityId;
        }

        private AttackEntity FrontMostAttack(Collider2D[] colliders, int hitCount)
        {
            if (hitCount == 0)
                return null;

            var maxOrder = 0;
            AttackEntity attack = null;

            for (var i = 0; i < hitCount; i++)
            {
                // Colliders not in the registry and ids with no attack entity are skipped; only
                // attacks with a front order above 0 can be chosen.
                var entityId = _collisionRegistry.Value.Take(colliders[i].GetInstanceID());
                if (entityId == int.MinValue)
                    continue;

                var attackEntity = StaticCleaners.AttackContext().GetEntityWithId(entityId);
                if (attackEntity is {FrontOrder: var order} && order > maxOrder)
                {
                    maxOrder = order;
                    attack = attackEntity;
                }
            }

            return attack;
        }

        private IAffectableContainer FrontTargetFromRay(Vector2 worldPos, int layerMask)
        {
            // The move direction is scaled by 10 for the drawn ray, while the cast itself stops at
            // a distance of 20.
            var direction = Assets.CodeBase.Common.Game.CursorShield.MoveDirection * 10;
            Debug.DrawRay(worldPos, direction, Color.green, 1f);
            var hitCount = Physics2D.RaycastNonAlloc(worldPos, direction, _hits, 20,
                layerMask);

            if (hitCount <= 0)
                return null;

            // Select copies all 16 buffer slots, but FrontMost reads only the first hitCount of
            // them.
            var frontmostId =
                FrontMost(_hits.Select(x => x.collider).ToArray(), hitCount);

            if (frontmostId == int.MinValue)
                return null;

            if (!AffectableRegister.TryGetValue(frontmostId, out var frontmost))
                return null;

            return frontmost;
        }

        private IAffectableContainer FrontTargetFromCone(Vector2 worldPos, int layerMask)
        {
            var direction = Assets.CodeBase.Common.Game.CursorShield.MoveDirection * 10;
            var frontmostId = int.MinValue;

            // Sweeps nine rays at angles from -20 to 20 in steps of 5 and stops at the first ray
            // whose hits give a front-most id.
            for (var angle = -20; angle <= 20; angle += 5)
            {
                var rotated = direction.Rotate(angle);
                Debug.DrawRay(worldPos, rotated, Color.red, 1f);
                var hitCount = Physics2D.RaycastNonAlloc(worldPos, rotated, _hits, 20,
                    layerMask);

                if (hitCount <= 0) continue;

                frontmostId =
                    FrontMost(_hits.Select(x => x.collider).ToArray(), hitCount);

                // A ray whose hits all have an order of 0 or less leaves int.MinValue, so the
                // sweep goes on to the next angle.
                if (frontmostId != int.MinValue) break;
            }

            if (frontmostId == int.MinValue)
                return null;

            if (!AffectableRegister.TryGetValue(frontmostId, out var frontmost))
                return null;

            return frontmost;
        }

        private IAffectableContainer FrontTargetFromBox(Vector2 worldPos, int layerMask)
        {
            var direction = Assets.CodeBase.Common.Game.CursorShield.MoveDirection;

            int hitCount;
            int frontmostId;

            {
                var origin = worldPos;
                // The box is 1 by 3 and is cast along the normalized direction with unbounded
                // distance and depth range.
                var size = new Vector2(1f, 3f);
                var angle = Vector2.Angle(Vector2.zero, direction);

                var dir = direction.normalized;
                hitCount = Common.Physics.Physics2dVisualized.BoxCastNonAllocAndDraw(origin, size, angle, dir, _hits,
                    float.PositiveInfinity, layerMask, float.NegativeInfinity, float.PositiveInfinity);
            }

            if (hitCount <= 0)
                return null;

            // Logs the name of the first hit collider whenever anything is hit.
            Debug.Log(_hits[0].collider.name);
            
            frontmostId = FrontMost(_hits.Select(x => x.collider).ToArray(),
                hitCount);

            if (frontmostId == int.MinValue)
                return null;

            if (!AffectableRegister.TryGetValue(frontmostId, out var frontmost))
                return null;

            return frontmost;
        }

        private void DrawDebug(Vector2 worldPos, float radius, float seconds)
        {
            // Draws a plus shape of the given radius that stays visible for the given number of
            // seconds.
            Debug.DrawRay(worldPos, radius * Vector3.up, Color.green, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.down, Color.green, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.left, Color.green, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.right, Color.green, seconds);
        }

        private int ByFrontOrder(GameEntity e)
        {
            // Copies the front-orderable's current Order into the FrontOrder component before
            // reading it, so the sort key matches the live order.
            void SetFrontOrderForVisualDebug()
            {
                e.ReplaceFrontOrder(e.FrontOrderable.Order);
            }

            SetFrontOrderForVisualDebug();
            return e.FrontOrder;
        }

        /// <summary>
        /// Player, Hittable and EnemyProjectile layers; LayerMaskForOffence adds the two enemy
        /// layers to these.
        /// </summary>
        private int CommonLayerMask() =>
            1 << LayerMask.NameToLayer("Player")
            | 1 << LayerMask.NameToLayer("Hittable")
            | 1 << LayerMask.NameToLayer("EnemyProjectile");
    }
}
