/*
 * Tweens three material floats of the arena sky with LeanTween: a ramp that goes to 0 for red and
 * to 1 for normal, a brightness intensity and a flow speed. Two tracked ramp tweens and a
 * fully-red flag decide which requests are ignored.
 */
using UnityEngine;
using JetBrains.Annotations;
using UnityEngine.Serialization;
using Zenject;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.Behaviours
{
    public class LeechPrinceArenaSky : MonoBehaviour
    {
        /// <summary>
        /// Flow speed read from the material at Awake, so ResetFlow can tween back to it after
        /// SpeedUpFlow.
        /// </summary>
        private float _defaultFlowSpeed;
        public Renderer Renderer;

        private readonly int _rampLerpHash = Shader.PropertyToID("_RampLerp");
        private readonly int _intensityHash = Shader.PropertyToID("_Intensity");
        private LTDescr _lerpToRedSlow;
        private readonly int _flowSpeedHash = Shader.PropertyToID("_FlowSpeed");
        private LTDescr _lerpToRed;
        /// <summary>
        /// Set when the slow red tween completes and cleared only when LerpToNormal's tween
        /// completes.
        /// </summary>
        private bool _fullyInRed;

        private void Awake()
        {
            _defaultFlowSpeed = Renderer.material.GetFloat(_flowSpeedHash);
        }

        [UsedImplicitly]
        public void LerpToRedSlow()
        {
            // A second call while the slow tween is still running is ignored rather than
            // restarting it.
            if(_lerpToRedSlow != null)
                return;
            
            float current = CurrentRamp();
            _lerpToRedSlow = LeanTween.value(gameObject, v => Renderer.material.SetFloat(_rampLerpHash, v), current, 0.0f, 2.0f)
                .setOnComplete(() =>
                {
                    _fullyInRed = true;
                    _lerpToRedSlow = null;
                });
        }
        
        [UsedImplicitly]
        public void LerpToNormal()
        {
            // The tween always starts at 0 rather than the current ramp, then rises to 1 over 1.75
            // seconds; it is not tracked, so LerpingToRed is unaffected by it.
            LeanTween.value(gameObject, v => Renderer.material.SetFloat(_rampLerpHash, v), 0.0f, 1.0f, 1.75f)
                .setOnComplete(() => { _fullyInRed = false; });
        }
        
        [UsedImplicitly]
        public void LerpToNormalFromFast()
        {
            // Skipped after a completed or running slow red tween, so only a fast red tint is
            // undone here.
            if(_fullyInRed || _lerpToRedSlow != null)
                return;
            
            LeanTween.value(gameObject, v => Renderer.material.SetFloat(_rampLerpHash, v), 0.0f, 1.0f, 1.75f);
        }
        
        [UsedImplicitly]
        public void LerpToRedFast(float time)
        {
            float current = CurrentRamp();
            
            // Ignored while a red tween runs, when the ramp is already at or below 0.5, or when
            // fully red; e.g. ramp 0.8 with time 0.73 tweens to 0 over 0.73 seconds.
            if(LerpingToRed() || current <= 0.5f || _fullyInRed)
                return;

            _lerpToRed = LeanTween.value(gameObject, v => Renderer.material.SetFloat(_rampLerpHash, v), current, 0.0f, time)
                .setOnComplete(() => _lerpToRed = null);
        }
        
        [UsedImplicitly]
        public void Flash()
        {
            LeanTween.value(gameObject, v => Renderer.material.SetFloat(_intensityHash, v), 1.0f, 1.3f, 0.15f)
                .setOnComplete(() =>
                {
                    LeanTween.value(gameObject, v => Renderer.material.SetFloat(_intensityHash, v), 1.3f, 1.0f, 0.15f);
                });
        }
 
        [UsedImplicitly]
        public void FlashInRed(float redValue = 0.5f)
        {
            float currentRamp = Renderer.material.GetFloat(_rampLerpHash);
            // The ramp dip is skipped only when the ramp is at or below 0.5 while no red tween
            // runs and the sky is not fully red.
            if (LerpingToRed() || currentRamp > 0.5f || _fullyInRed)
            {
                LeanTween.value(gameObject, v => Renderer.material.SetFloat(_rampLerpHash, v), 
                        currentRamp, redValue, 0.15f)
                    .setOnComplete(() =>
                    {
                        // The return to the captured ramp is dropped if a red tween started
                        // meanwhile, so it does not pull against that tween.
                        if (!LerpingToRed())
                        {
                            LeanTween.value(gameObject, v => Renderer.material.SetFloat(_rampLerpHash, v), 
                                redValue, currentRamp, 0.15f);
                        }
                    });
            }

            LeanTween.value(gameObject, v => Renderer.material.SetFloat(_intensityHash, v), 1.0f, 1.3f, 0.15f)
                .setOnComplete(() =>
                {
                    LeanTween.value(gameObject, v => Renderer.material.SetFloat(_intensityHash, v), 1.3f, 1.0f, 0.15f);
                });
        }

        [UsedImplicitly]
        public void SpeedUpFlow(float speed)
        {
            float currentFlow = Renderer.material.GetFloat(_flowSpeedHash);
            LeanTween.value(gameObject, v => Renderer.material.SetFloat(_flowSpeedHash, v),
                currentFlow, speed, 0.3f);
        }
        
        [UsedImplicitly]
        public void ResetFlow()
        {
            float currentFlow = Renderer.material.GetFloat(_flowSpeedHash);
            LeanTween.value(gameObject, v => Renderer.material.SetFloat(_flowSpeedHash, v),
                currentFlow, _defaultFlowSpeed, 0.15f);
        }

        private bool LerpingToRed()
        {
            return _lerpToRedSlow != null || _lerpToRed != null;
        }

        private float CurrentRamp()
        {
            return Renderer.material.GetFloat(_rampLerpHash);
        }
    }
}
