/*
 * Visual effect that tweens the sprite material's _Dissolve value from 0 to 1 over DissolveTime
 * with LeanTween, then calls the caller's callback. The running tween is kept in _animation so
 * that Cancel, which StopLoopingWithChildren also uses, can stop it. _animation is cleared when
 * the tween completes or is cancelled. The children variants of Play do nothing here.
 */
using System;
using UnityEngine;
using View.Components.VisualFx;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class DissolveFx : VisualFx
    {
        public bool PlayOnAwake;
        public float DissolveTime = 2f;
        public SpriteRenderer SpriteRenderer;

        private Material _material;
        private readonly int DissolveHash = Shader.PropertyToID("_Dissolve");
        private LTDescr _animation;

        protected override void OnAwake()
        {
            base.OnAwake();
            // Takes the renderer's own material instance, so dissolving this sprite does not
            // change others that share the material.
            _material = SpriteRenderer.material;
        }

        public override bool IsPlayedOnAwake { get => PlayOnAwake; set => PlayOnAwake = value; }

        public override void PlayWithChildren(Action afterPlayed = null)
        {
        }

        public override void PlayWithChildren(Vector2 at, bool isWorldPos, Action afterPlayed = null)
        {
        }

        public override void Play(Vector2 position, bool isWorldPos, Action afterPlayed = null)
        {
            Reposition(position, isWorldPos);
            Play(afterPlayed);
        }

        public override void Play(Action afterPlayed = null)
        {
            _animation = LeanTween.value(gameObject, SetDissolve, 0f, 1f, DissolveTime)
                .setOnComplete(() => OnAnimationEnd(afterPlayed));
        }

        private void OnAnimationEnd(Action afterPlayed)
        {
            _animation = null;
            afterPlayed?.Invoke();
        }

        private void SetDissolve(float dissolve)
        {
            _material.SetFloat(DissolveHash, dissolve);
        }

        public override void StopLoopingWithChildren(Action afterPlayed = null)
        {
            Cancel();
        }

        public void Cancel()
        {
            // _animation is null once the tween has ended or been cancelled, so further calls do
            // nothing.
            if (_animation != null)
            {
                LeanTween.cancel(_animation.id);
                _animation = null;
            }
        }
    }
}
