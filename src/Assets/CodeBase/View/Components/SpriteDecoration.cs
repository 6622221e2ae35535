/*
 * Animates a SpriteRenderer, or a UI Image if there is no renderer. It shows either a looping idle
 * cycle driven by the injected clock or one-shot clips picked at random now and then. Awake
 * gathers every non-empty sprite array, the idle one included, into one pool. Each Update runs the
 * idle step and then the chance step, and AnimationCD decides which of them acts: idle plays only
 * when AnimationCD is zero or below, and the chance step is skipped only when it is exactly zero.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Components
{
    public class SpriteDecoration : ControllerBase
    {
        public Sprite[] IdleSprites;
        public int IdleFPS;
        public float AnimationCD;
        public Sprite[] AddSprites1;
        public Sprite[] AddSprites2;
        public Sprite[] AddSprites3;
        /// <summary>
        /// The pool for random one-shots; an empty array is never added.
        /// </summary>
        private readonly List<Sprite[]> _animations = new List<Sprite[]>();
        private float _lastAnimTime;
        private SpriteRenderer _spriteRenderer;
        private UnityEngine.UI.Image _image;
        /// <summary>
        /// At -1 the roll in PlayChanceAnimation, a value from 0 to 1, can never be below Chance,
        /// so random clips stay off until Chance is set higher.
        /// </summary>
        public float Chance = -1f;

        [Inject]
        void Construct(ITime time)
        {
            _time = time;
        }

        private void Awake()
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _image = GetComponent<UnityEngine.UI.Image>();
            if (IdleSprites != null && IdleSprites.Length > 0)
                _animations.Add(IdleSprites);
            if (AddSprites1 != null && AddSprites1.Length > 0)
                _animations.Add(AddSprites1);
            if (AddSprites2 != null && AddSprites2.Length > 0)
                _animations.Add(AddSprites2);
            if (AddSprites3 != null && AddSprites3.Length > 0)
                _animations.Add(AddSprites3);
        }

        private ITime _time;

        public override void Update()
        {
            PlayIdleIfExists();
            PlayChanceAnimation();
        }

        private void PlayIdleIfExists()
        {
            if (IdleSprites == null || IdleSprites.Length == 0 || AnimationCD > 0)
                return;
            // Example: clock 2.35 s at IdleFPS 10 gives 23, and with 4 idle sprites 23 % 4 picks
            // frame 3.
            var index = (int)(_time.Current * IdleFPS);
            index %= IdleSprites.Length;
            if (_spriteRenderer != null)
            {
                _spriteRenderer.sprite = IdleSprites[index];
            }
            else if (_image != null)
            {
                _image.sprite = IdleSprites[index];
            }
        }

        private void PlayChanceAnimation()
        {
            if(AnimationCD == 0)
                return;
            
            // The wait is AnimationCD plus a fresh random 0.8 to 1.2 times AnimationCD, rolled
            // every frame. For AnimationCD 5 that is 9 to 11 seconds after the last clip. Once the
            // wait has passed, the Chance roll is retried each frame until it succeeds.
            if (_time.Current - _lastAnimTime >= AnimationCD + Random.Range(AnimationCD - AnimationCD * 0.2f, AnimationCD + AnimationCD * 0.2f) &&
                Random.Range(0f, 1f) < Chance)
            {
                var anim = _animations[Random.Range(0, _animations.Count)];
                StartCoroutine(PlayAnimationOnce(anim));
                _lastAnimTime = _time.Current;
            }
        }

        private IEnumerator PlayAnimationOnce(Sprite[] sprites)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                if (_spriteRenderer != null)
                {
                    _spriteRenderer.sprite = sprites[i];
                }
                else if (_image != null)
                {
                    _image.sprite = sprites[i];
                }
                // Every clip, not only the idle one, advances at IdleFPS. The last frame stays
                // shown after the loop ends.
                yield return new WaitForSeconds(1f / IdleFPS);
            }
        }
    }
}
