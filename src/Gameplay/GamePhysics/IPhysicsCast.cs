/*
 * Physics queries that turn world positions into attack or game entities, filtered by layer masks
 * and hittable groups.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Gameplay.GamePhysics
{
    public interface IPhysicsCast
    {
        AttackEntity FrontAttackInRadius(Vector2 worldPos, float aoe);

        /// <summary>
        /// Takes a HashSet buffer as well as returning a HashSet, and uses an ICollisionRegistry to
        /// map collider hits to entity ids.
        /// </summary>
        HashSet<int> TargetsInRadius(Vector3 worldPos, float aoe, 
            int layerMask, ICollisionRegistry collisionRegistry, HashSet<int> buffer);

        IEnumerable<GameEntity> FrontOrderedTargets(Vector3 worldPosition, IGroup<GameEntity> hittables);
        /// <summary>
        /// Two overloads; the second adds a layerMask filter.
        /// </summary>
        GameEntity FrontMostTarget(Vector3 worldPosition, IGroup<GameEntity> hittables);
        GameEntity FrontMostTarget(Vector3 worldPosition, IGroup<GameEntity> hittables, int layerMask);
        IEnumerable<GameEntity> HitTargets(Vector2 worldPos, IGroup<GameEntity> hittables, int layerMask);
        /// <summary>
        /// These two return int layer masks for the mask parameters above.
        /// </summary>
        int LayerMaskForBlock();
        int LayerMaskForOffence();
        int Raycast(Vector2 worldPos, int layerMask);
    }
}
