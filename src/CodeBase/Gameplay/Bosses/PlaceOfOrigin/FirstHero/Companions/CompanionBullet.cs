/*
 * A companion bullet that only registers hits on the first hero boss. After the base hit handling,
 * a collider matching the boss's hit detector stops the bullet and raises OnReached. The bullet is
 * then disposed with its effects, and OnHitTargetEffects are applied from Player to the boss.
 */
using CodeBase.Gameplay.Projectiles.Views;
using UnityEngine;
using Assets.CodeBase.Common.Extensions;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Common.Extensions;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Companions
{
    public class CompanionBullet : Bullet
    {
        protected override void ProcessHit(Collider2D other)
        {
            base.ProcessHit(other);

            // Nothing more happens once Impacted is set, whether by the base handling or by an
            // earlier hit.
            if (Impacted)
                return;

            var firstHeroBoss = FirstHeroBossEntity();

            if (!firstHeroBoss.IsSafeEnabled() || firstHeroBoss.Appearance.IsDestroyedOrNull())
                return;

            if (other == firstHeroBoss.hitDetector.Collider)
                HitBoss(other);

        }

        private void HitBoss(Collider2D other)
        {
            StopMoving();

            Impacted = true;

            OnReached?.Invoke(transform.position, other);

            DisposeWithFx();

            if (OnHitTargetEffects.IsNullOrEmpty())
                return;

            var firstHeroBoss = FirstHeroBossEntity();

            // Checked again because OnReached runs outside code before the effects are created.
            if (!firstHeroBoss.IsSafeEnabled() || firstHeroBoss.Appearance.IsDestroyedOrNull())
                return;
            
            foreach (var effect in OnHitTargetEffects)
                CreateEffectEntity.AsEffect(effect, Player, firstHeroBoss.Affectable, true);
        }

        private static GameEntity FirstHeroBossEntity() =>
            StaticCleaners
                .GameContext()
                .firstHeroBossEntity;
    }
}
