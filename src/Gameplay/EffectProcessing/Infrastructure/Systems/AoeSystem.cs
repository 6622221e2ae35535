/*
 * Turns each area effect that has a world position into one copy per target inside its radius. The
 * circle query fills a shared static buffer, and each collider is matched back to an affectable
 * game entity. Every copy is linked to a fresh aoe-affection entity, which records the ids of all
 * copies as siblings. The source effect is destroyed once it has been copied, so only the
 * per-target copies go on to processing.
 */
using System.Collections.Generic;
using System.Linq;
using CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using CodeBase.StaticData;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing.Common;
using Gameplay.Mechanics.Affection;
using UnityEngine;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class AoeSystem : BufferedExecuteSystem<EffectEntity>
    {
        /// <summary>
        /// Shared by every call, including the public Overlap. OverlapCircleNonAlloc stops at the
        /// array length, so any colliders beyond 30 are not returned.
        /// </summary>
        private static readonly Collider2D[] AoeHits = new Collider2D[30];
        private readonly IGroup<EffectEntity> _aoeEffects;
        private readonly IGroup<GameEntity> _targets;

        public AoeSystem(GameContext game,
            EffectContext effects)
        {
            // Only entities that have a hit detector, a front order and an affectable can be
            // matched to colliders.
            _targets = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.HitDetector,
                GameMatcher.FrontOrderable,
                GameMatcher.Affectable));
            _aoeEffects = effects.GetGroup(EffectMatcher.AllOf(
                EffectMatcher.EffectId,
                EffectMatcher.Aoe, 
                EffectMatcher.WorldPosition));
        }

        public override void Execute()
        {
            // Read through Buffer because destroying each source effect removes it from
            // _aoeEffects during the loop.
            foreach (EffectEntity aoeEffect in _aoeEffects.GetEntities(Buffer))
            {
                // Without a custom mask, the enemy, hittable and player layers are searched.
                int layerMask = aoeEffect.hasCustomLayerMask ? 
                    aoeEffect.CustomLayerMask :
                    GetBasicLayerMask();

                // Order matters here. ToList runs the circle query and collects the targets before
                // any copy exists; then the copies are made, and only then is the source
                // destroyed. An aoe-affection entity is created even when there are no targets,
                // and its sibling list is then empty.
                aoeEffect
                    .CreateFx()
                    .DuplicateOn(TargetsInAoe(aoeEffect.WorldPosition, aoeEffect.Aoe, layerMask).ToList(),
                        NewAoeAffection())
                    .Destroy();
            }
        }

        /// <summary>
        /// Lets other callers get only a hit count with the default mask. The hits stay in AoeHits
        /// until the next query overwrites them.
        /// </summary>
        public static int Overlap(Vector2 worldPos, float radius) =>
            Overlap(worldPos, radius, GetBasicLayerMask());

        private static int Overlap(Vector2 worldPos, float radius, int layerMask)
        {
            // Radius is stored in hundredths of a world unit, so an Aoe of 250 gives a 2.5-unit
            // circle. The debug cross uses the same scaled radius and lasts one second.
            DrawDebug(worldPos, radius / 100f, 1f); 
            return Physics2D.OverlapCircleNonAlloc(worldPos, radius / 100f, AoeHits, layerMask);
        }

        private static EffectEntity NewAoeAffection() =>
            CreateEffectEntity.Empty()
                .WithNewAoeAffectionId()
                .AddAoeSiblings(new List<int>())
                .AddAoeSiblingAffections(new List<int>());

        /// <summary>
        /// Lazy iterator: the query runs only when the sequence is enumerated. For each hit, in hit
        /// order, it scans every target and yields the ones whose detector collider is that hit.
        /// </summary>
        private IEnumerable<GameEntity> TargetsInAoe(Vector2 worldPos, float radius, int layerMask)
        {
            // sibling can be destroyed during one effects batch processing,
            // that's why we getting entities from scratch
            int overlapCount = Overlap(worldPos, radius, layerMask);

            for (int i = 0; i < overlapCount; i++)
            {
                foreach (GameEntity target in _targets)
                    if (AoeHits[i] == target.hitDetector.Collider)
                        yield return target;
            }
        }

        // with foes, heroes and walls masks
        private static int GetBasicLayerMask() => 1 << LayerMask.NameToLayer("Enemy") |
                                                       1 << LayerMask.NameToLayer("Hittable") |
                                                       1 << LayerMask.NameToLayer("Player");

        /// <summary>
        /// Draws four red rays from the centre (up, down, left and right) so the radius can be seen
        /// for the given number of seconds.
        /// </summary>
        private static void DrawDebug(Vector2 worldPos, float radius, float seconds)
        {
            Debug.DrawRay(worldPos, radius * Vector3.up, Color.red, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.down, Color.red, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.left, Color.red, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.right, Color.red, seconds);
        }
    }
}
