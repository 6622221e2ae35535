/*
 * Shows a hit effect and opens a short window in which one collider is enabled and its instance ID
 * is registered with the collision registry against the current attack entity id.
 * UsePolygonCollider chooses the polygon or the circle collider, and that choice is used
 * everywhere here. Activate spawns the effect and restarts the window; EnsureActive opens a window
 * only when none is running. A delayed callback closes the window by disabling the collider,
 * unregistering it and clearing the stored handle. CleanUp unregisters as well.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Infrastructure;
using CodeBase.Gameplay.BehaviourModules;
using Common;
using Common.Extensions;
using Gameplay.Components;
using Gameplay.GamePhysics;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class HitImpact : EnemyDependant
    {
        /// <summary>
        /// Default length of a collision window, 0.2 seconds.
        /// </summary>
        private const float DefaultActiveSeconds = 0.2f;
        
        public CircleCollider2D Collider;
        public PolygonCollider2D PolygonCollider2D;
        /// <summary>
        /// Multiplies the scale of each spawned effect.
        /// </summary>
        public float FxRescale = 1;
        [FormerlySerializedAs("SpriteFxPref")] public GameObject FxPref;
        public bool UsePolygonCollider;
        public bool IsActive => UsePolygonCollider ? PolygonCollider2D.enabled : Collider.enabled;
        private GameEntity _impactEntity;
        /// <summary>
        /// Read only when the collider is registered, so it must be set before a window opens;
        /// changing it during a window does not re-register.
        /// </summary>
        private int _attackEntityId;
        private ICollisionRegistry _collisionRegistry;
        private AttackContext _attacks;

        /// <summary>
        /// Handle to the pending deactivation; it is null when no timed window is running.
        /// </summary>
        private Coroutine _activationTimeCoroutine;

        [Inject]
        public void Construct(ICollisionRegistry collisionRegistry, AttackContext attacks)
        {
            _attacks = attacks;
            _collisionRegistry = collisionRegistry;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // Falls back to a Resources prefab when nothing is assigned.
            if (!FxPref)
                FxPref = Resources.Load<GameObject>("Visuals/Fx/Hits/hit_impact_fx");
        }

        public void Activate(float activeSeconds = DefaultActiveSeconds)
        {
            // Uses the integer Range overload, so the tilt is a whole number of degrees from -45
            // to 44.
            var fx = Injected.Instantiate(FxPref, this.transform.position, Quaternion.Euler(0,0,UnityEngine.Random.Range(-45, 45)));
            fx.transform.localScale *= FxRescale;
                
            // Stops the previous timer so it cannot close the new window early; the collider is
            // then enabled and registered again for the full new duration.
            if(_activationTimeCoroutine != null)
                StopCoroutine(_activationTimeCoroutine);

            ActivateCollisionsForSeconds(activeSeconds);
        }

        public void EnsureActive()
        {
            // Does nothing while the collider is enabled or a timer is pending; otherwise opens a
            // default-length window without spawning an effect.
            if(IsActive) return;

            if(_activationTimeCoroutine != null)
                return;
            
            ActivateCollisionsForSeconds();
        }

        public void ActivateDefault(int attackEntityId)
        {
            // The id is set before Activate so that the registration inside it uses this attack.
            SetAttackId(attackEntityId);
            RefreshImpactPositionOnAttackEntity(attackEntityId);
            Activate(DefaultActiveSeconds);
        }

        public void RefreshImpactPositionOnAttackEntity(int attackEntityId)
        {
            var entity = _attacks.GetEntityWithId(attackEntityId);
            // An unknown id returns null, and the call is then skipped.
            entity?.ReplaceHitImpactPosition(this.transform.position);
        }

        public void ActivateCollisions()
        {
            // Registers before enabling, so the collider is known to the registry once it can
            // collide.
            RegisterCollisions();
            ActivateCollider();
        }

        public void DeactivateCollisions()
        {
            DeactivateCollider();
            UnregisterCollisions();
        }

        public override void Update()
        {
            base.Update();
            
            if (UsePolygonCollider)
            {
                if (PolygonCollider2D.isActiveAndEnabled)
                    DrawDebug(PolygonCollider2D.bounds);
            }

            else
            {
                if (Collider.isActiveAndEnabled)
                    DrawDebug(this.transform.position, Collider.radius * Collider.transform.lossyScale.x);
            }
        }

        public void SetAttackId(int attackEntityId) => _attackEntityId = attackEntityId;

        #region Private

        private void ActivateCollisionsForSeconds(float activeSeconds = DefaultActiveSeconds)
        {
            ActivateCollisions();
                
            // Delay.WithCoroutineFor runs the callback on this component after activeSeconds,
            // closing the window and clearing the handle.
            _activationTimeCoroutine = Delay.WithCoroutineFor(activeSeconds, this, () =>
            {
                DeactivateCollisions();
                _activationTimeCoroutine = null;
            });
        }

        private void ActivateCollider()
        {
            if (UsePolygonCollider)
            {
                PolygonCollider2D.enabled = true;
                DrawDebug(PolygonCollider2D.bounds, 1);
            }
            else
            {
                Collider.enabled = true;
                DrawDebug(transform.position, Collider.radius * Collider.transform.lossyScale.x, 1);
            }
        }

        private void DeactivateCollider()
        {
            if (UsePolygonCollider)
            {
                // Returns if the collider is already destroyed or null, as can happen during
                // teardown.
                if (PolygonCollider2D.IsDestroyedOrNull()) return;
                PolygonCollider2D.enabled = false;
            }
            else
            {
                if (Collider.IsDestroyedOrNull()) return;
                Collider.enabled = false;
            }
        }

        private void RegisterCollisions()
        {
            if (UsePolygonCollider)
                _collisionRegistry.Register(PolygonCollider2D.GetInstanceID(), _attackEntityId);
            else
                _collisionRegistry.Register(Collider.GetInstanceID(), _attackEntityId);
        }

        private void UnregisterCollisions()
        {
            if (UsePolygonCollider)
            {
                if (PolygonCollider2D.IsDestroyedOrNull()) return;
                _collisionRegistry.Unregister(PolygonCollider2D.GetInstanceID());
            }
            else
            {
                if (Collider.IsDestroyedOrNull()) return;
                _collisionRegistry.Unregister(Collider.GetInstanceID());
            }
        }

        public override void CleanUp()
        {
            // Removes the registry entry so it does not outlive this component.
            UnregisterCollisions();
            base.CleanUp();
        }

        #endregion
        
        #region Debug

        /// <summary>
        /// The overloads that take seconds keep the rays visible for that time; the others use the
        /// DrawRay default and show them for a single frame.
        /// </summary>
        private static void DrawDebug(Vector2 worldPos, float radius, float seconds)
        {
            Debug.DrawRay(worldPos, radius * Vector3.up, Color.magenta, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.down, Color.magenta, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.left, Color.magenta, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.right, Color.magenta, seconds);
        }        
        
        private static void DrawDebug(Vector2 worldPos, float radius)
        {
            Debug.DrawRay(worldPos, radius * Vector3.up, Color.magenta);
            Debug.DrawRay(worldPos, radius * Vector3.down, Color.magenta);
            Debug.DrawRay(worldPos, radius * Vector3.left, Color.magenta);
            Debug.DrawRay(worldPos, radius * Vector3.right, Color.magenta);
        }

        private static void DrawDebug(Bounds bounds, float seconds)
        {
            Debug.DrawRay(bounds.center, bounds.extents.y * Vector3.up, Color.magenta, seconds);
            Debug.DrawRay(bounds.center, bounds.extents.y * Vector3.down, Color.magenta, seconds);
            Debug.DrawRay(bounds.center, bounds.extents.x * Vector3.left,  Color.magenta, seconds);
            Debug.DrawRay(bounds.center, bounds.extents.x * Vector3.right, Color.magenta, seconds);
        }

        private static void DrawDebug(Bounds bounds)
        {
            Debug.DrawRay(bounds.center, bounds.extents.y * Vector3.up, Color.magenta);
            Debug.DrawRay(bounds.center, bounds.extents.y * Vector3.down, Color.magenta);
            Debug.DrawRay(bounds.center, bounds.extents.x * Vector3.left,  Color.magenta);
            Debug.DrawRay(bounds.center, bounds.extents.x * Vector3.right, Color.magenta);
        }
        #endregion
    }
}
