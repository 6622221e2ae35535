/*
 * Animates a channel effect by tweening two shader floats, _StartU and _EndU, on a set of
 * renderers and by toggling emitter objects. Awake gives each renderer its own material, hides the
 * emitters, sets both floats to 1 and points the progress proxies at a shared tween value.
 * StartChannel resets both floats to 1 and tweens _StartU from 1 to 0. StopChannel tweens _EndU
 * from 1 to 0. An _isPlaying flag turns repeated start or stop calls into no-ops.
 */
using CodeBase.View.Components.VisualFx.MaterialFX;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroChanneling : MonoBehaviour
    {
        public Renderer[] ChannelRenderers;
        public GameObject[] Emitters;

        public float TransitionTime = 0.1f;
        public LeanTweenType TransitionEase = LeanTweenType.linear;

        /// <summary>
        /// Shared progress source; it is turned on by StartChannel and off by StopChannel over
        /// TransitionTime.
        /// </summary>
        private readonly TweenFloatValue _transitionValue = new TweenFloatValue();
        public ProgressProxy[] ProgressProxies = { };


        /// <summary>
        /// Property ids are resolved once and reused for every SetFloat call.
        /// </summary>
        private static readonly int PropertyStartU = Shader.PropertyToID("_StartU");
        private static readonly int PropertyEndU = Shader.PropertyToID("_EndU");

        private bool _isPlaying;

        private void Awake()
        {
            // Each renderer gets its own material before any value is written, so these values
            // reach only this effect's renderers.
            CopyMaterials();
            SetActiveToEmitters(false);

            SetStartU(1);
            SetEndU(1);
            
            InitProgressProxies();
        }

        private void InitProgressProxies()
        {
            foreach (var proxy in ProgressProxies)
                proxy.SetSource(_transitionValue);
        }

        public void StartChannel()
        {
            if (_isPlaying)
                return;

            _isPlaying = true;

            SetActiveToEmitters(true);

            // Restores _EndU in case an earlier stop tweened it to 0. Without this, a restarted
            // channel would keep _EndU at 0 while _StartU animates.
            SetEndU(1);
            SetStartU(1);

            // LeanTween calls SetStartU with values from 1 to 0 over TransitionTime. With the
            // default 0.1 and linear ease, the value is 0.5 at 0.05.
            LeanTween.value(gameObject, SetStartU, 1, 0, TransitionTime)
                .setEase(TransitionEase)
                .setOnComplete(OnStartedChanneling);

            _transitionValue.TurnOn(gameObject, TransitionTime);
        }

        private void OnStartedChanneling()
        {
        }

        private void OnEndedChanneling()
        {
        }

        /// <summary>
        /// _StartU is left where the start tween put it. A stop within TransitionTime of a start
        /// runs both tweens at once.
        /// </summary>
        public void StopChannel()
        {
            if (!_isPlaying)
                return;

            _isPlaying = false;

            // Emitters switch off at once, not when the tween ends.
            SetActiveToEmitters(false);

            LeanTween.value(gameObject, SetEndU, 1, 0, TransitionTime)
                .setEase(TransitionEase)
                .setOnComplete(OnEndedChanneling);

            _transitionValue.TurnOff(gameObject, TransitionTime);
        }

        private void SetStartU(float value)
        {
            SetProperty(PropertyStartU, value);
        }

        private void SetEndU(float value)
        {
            SetProperty(PropertyEndU, value);
        }

        private void SetProperty(int property, float value)
        {
            foreach (var renderer in ChannelRenderers)
                renderer.material.SetFloat(property, value);
        }

        private void SetActiveToEmitters(bool active)
        {
            foreach (var emitter in Emitters)
                emitter.SetActive(active);
        }

        private void CopyMaterials()
        {
            foreach (var renderer in ChannelRenderers)
                renderer.material = new Material(renderer.material);
        }
    }
}
