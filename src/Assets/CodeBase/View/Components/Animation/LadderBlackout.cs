/*
 * Fades a UI Image and/or CanvasGroup in a fixed number of equal alpha steps spread over
 * TotalTime. The fade runs on an injected coroutine runner, so Construct must have run before any
 * fade starts. BlackOut climbs from 0 to 1, Dissolve falls from 1 to 0, and each holds for
 * TimeToKeepBlackout before calling its callback.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.Components.Animation
{
    public class LadderBlackout : ControllerBase, IBlackout
    {
        public Image Image;
        public CanvasGroup CanvasGroup;
        public int Steps;
        public float TotalTime;
        public float TimeToKeepBlackout;
        public bool Inverted;

        private ICoroutineRunner _coroutineRunner;
        public bool BlackoutActive { get; private set; }

        [Inject]
        private void Construct(ICoroutineRunner coroutineRunner)
        {
            _coroutineRunner = coroutineRunner;
        }

        public void Set(CanvasGroup canvasGroup)
        {
            CanvasGroup = canvasGroup;
        }

        /// <summary>
        /// The flag and the object's active state are always changed together here.
        /// </summary>
        public void SetActive(bool value)
        {
            BlackoutActive = value;
            gameObject.SetActive(value);
        }

        public void BlackOut(Action callback = null)
        {
            // With Steps = 4, Fade sets 0.25, 0.5, 0.75 and 1.0. Dissolve's negative step gives
            // 0.75, 0.5, 0.25 and 0.
            float step = 1f / Steps;
            _coroutineRunner.StartCoroutine(Fade(0, step, callback));
        }

        public void Dissolve(Action andThen = null)
        {
            float step = -1f / Steps;
            _coroutineRunner.StartCoroutine(Fade(1, step, andThen));
        }

        /// <summary>
        /// The object is hidden only after the fade and the hold time have both passed.
        /// </summary>
        public void DissolveAndDeactivate()
        {
            float step = -1f / Steps;
            _coroutineRunner.StartCoroutine(Fade(1, step, () =>
            {
                SetActive(false);
            }));
        }

        public void Reset()
        {
            // Only the Image is reset, not the CanvasGroup. Inverted picks fully clear instead of
            // fully opaque.
            if (Image != null) Image.Alpha(Inverted ? 0 : 1);
        }

        private IEnumerator Fade(float start, float stepValue, Action callback = null)
        {
            // One wait object is reused for every step. Each step lasts TotalTime / Steps seconds.
            WaitForSeconds wait = new WaitForSeconds(TotalTime / Steps);
            // The first step is applied before the first wait, so the starting value itself is
            // never shown.
            float alpha = start + stepValue;

            for (int i = 0; i < Steps; i++)
            {
                if (Image != null) Image.Alpha(alpha);
                if (CanvasGroup != null) CanvasGroup.Alpha(alpha);
                alpha += stepValue;
                yield return wait;
            }
            
            // The hold happens after the last step and before the callback.
            yield return new WaitForSeconds(TimeToKeepBlackout);
            callback?.Invoke();
        }
    }
}
