/*
 * Moves a sprite object to a target in a coroutine while its SpriteConductor plays the idle
 * animation every frame. On arrival it plays a one-shot reached animation when sprites and a
 * positive frame rate are set, then invokes the caller's callback. Launch resets z and scale and
 * places the object at the start before the move begins.
 */
using System;
using System.Collections;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Common;
using Mechanics;

namespace Gameplay.Projectiles.Views
{
    [Obsolete]
    public class ProjectileController : ControllerBase
    {
        private SpriteRenderer _spriteRenderer;
        private Sprite[] _targetReachedSprites;
        private int _targetReachedFPS;

        public SpriteConductor SpriteConductor { get; private set; }

        protected override void OnAwake()
        {
            base.OnAwake();

            _spriteRenderer = GetComponent<SpriteRenderer>();
            SpriteConductor = new SpriteConductor(_spriteRenderer, this);
        }

        public override void Update()
        {
            SpriteConductor.PlayIdle();
        }

        public void Launch(Vector2 startPos, Vector2 target, float speed, Action callback = null)
        {
            transform.SetUnityZAndScale();
            transform.position = startPos;

            StartCoroutine(DoMove(target, speed, callback));
        }

        private IEnumerator DoMove(Vector3 target, float speed, Action callback = null)
        {
            while (transform.position != target)
            {
                var distance = Vector2.Distance(transform.position, target);
                // Each frame's step is speed × deltaTime / (distance + 0.01), so the object speeds
                // up as it closes in. Speed 10 with deltaTime 0.02 gives a step of 0.02 at
                // distance 9.99 and 10 at distance 0.01. MoveTowards clamps that larger step onto
                // the target, which ends the loop. The 0.01 keeps the divisor above zero.
                transform.position = Vector2.MoveTowards(transform.position, target, 1 / (distance + .01f) * speed * Time.deltaTime);

                yield return null;
            }

            PlayTargetReached();
            callback?.Invoke();
        }

        private void PlayTargetReached()
        {
            // Doubled scale only while the reached animation plays; its callback sets it back to
            // 1.
            // _targetReachedSprites and _targetReachedFPS are never set here.
            if (_targetReachedSprites == null || _targetReachedFPS <= 0)
                return;

            transform.localScale = new Vector3(2, 2, 1);
            SpriteConductor.PlayOnce(_targetReachedSprites, _targetReachedFPS, false,
                () => { transform.localScale = new Vector3(1, 1, 1); }, false);
        }
    }
}
