/*
 * Slime bomb that is either a real bomb or a visual copy tied to one. Activate plays DetonationFx
 * and then Boom, which kills the bomb's monster; the real bomb then explodes with damage. If the
 * monster is killed first, BombDestroyed cancels the fx, the real bomb explodes without damage,
 * and the damaging wave is disabled. The real bomb notifies its copies through _onBombDestroyed,
 * and each copy unsubscribes and fades out.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using View.Components.Sounds;
using CodeBase.View.Components.VisualFx;
using Gameplay.Bosses.Challenge.PaperDragon.Behaviours;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Bombs
{
    public class SlimeBomb : EnemyDependant, IActivatable
    {
        public SlimeExplosion Explosion;
        public PlayRandomSound ExplosionSound;
        public SpriteRenderer BombRenderer;
        public SpriteRenderer ShadowRenderer;
        public SpriteFxSequence DetonationFx;
        public ExplosionDamagingWave DamagingWave;
        /// <summary>
        /// Set by IsCopyOf; copies fade out instead of exploding.
        /// </summary>
        private bool _isCopy;
        private SlimeBomb _realObject;
        private Action _onBombDestroyed;
        private LTDescr _anim;

        protected override void OnAwake()
        {
            base.OnAwake();
            if (!DamagingWave)
            {
                DamagingWave = GetComponentInChildren<ExplosionDamagingWave>();
            }
        }
        
        protected override void OnStart()
        {
            base.OnStart();
            Parent.MonsterKilled += BombDestroyed;
        }
        
        /// <summary>
        /// Runs when the monster dies some other way than Boom. The real bomb then explodes with
        /// damage off, and the wave's effect is cleared so it no longer applies.
        /// </summary>
        private void BombDestroyed(MonsterKilledArgs args)
        {
            CancelDelayed();
            DetonationFx.Cancel();
            if (_isCopy)
            {
                OnCopyDestroyed();
            }
            else
            {
                DestroyRealBomb(false);
            }

            if (DamagingWave)
            {
                DamagingWave.Effect = null;
                DamagingWave.enabled = false;
            }
        }

        /// <summary>
        /// Unsubscribing first means the real bomb no longer calls back into this copy.
        /// </summary>
        private void OnCopyDestroyed()
        {
            if (_realObject != null)
            {
                _realObject._onBombDestroyed -= OnCopyDestroyed;
            }
            FadeOut();
        }
        
        /// <summary>
        /// Call on a copy with the real bomb, so the copy fades when that bomb goes off or is
        /// destroyed.
        /// </summary>
        public void IsCopyOf(SlimeBomb bomb)
        {
            _isCopy = true;
            _realObject = bomb;
            _realObject._onBombDestroyed += OnCopyDestroyed;
        }
        
        private void CancelDelayed()
        {
            if (_anim != null)
            {
                LeanTween.cancel(_anim.id);
                _anim = null;
            }
        }

        public void Activate() =>
          DetonationFx.Play(Boom);

        /// <summary>
        /// Unsubscribes from MonsterKilled before Monster.Kill, so BombDestroyed does not also run
        /// for this kill.
        /// </summary>
        private void Boom()
        {
            _anim = null;
            ShadowRenderer.DeactivateGameObject();
            Parent.MonsterKilled -= BombDestroyed;
            Monster.Kill();
            if (_isCopy)
            {
                OnCopyDestroyed();
            }
            else
            {
                DestroyRealBomb(true);
            }
        }      

        private void FadeOut()
        {
            // Alpha goes from 1 to 0 over one second, then the object is destroyed.
            LeanTween.value(gameObject, SetColorAlpha,1f, 0f, 1f)
                .setOnComplete(DestroyGameObject);
        }
        
        private void DestroyGameObject()
        {
            Destroy(gameObject);
        }

        private void SetColorAlpha(float alpha)
        {
            BombRenderer.color = new Color(1f, 1f, 1f, alpha);
        }

        /// <summary>
        /// Copies are notified before the explosion, and the object lingers 1.2 seconds after
        /// exploding before it is destroyed.
        /// </summary>
        private void DestroyRealBomb(bool damage)
        {
            _onBombDestroyed?.Invoke();
            BombRenderer.enabled = false;
            ShadowRenderer.DeactivateGameObject();
            Explosion.Boom(damage);
            ExplosionSound.Play();
            Destroy(gameObject, 1.2f);
        }
    }
}
