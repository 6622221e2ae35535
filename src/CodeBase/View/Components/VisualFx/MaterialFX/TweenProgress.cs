/*
 * IProgress component that runs a TweenFloatValue on its own GameObject, with TurnOn and TurnOff
 * durations set per instance, and re-raises each step through OnProgressChanged.
 */
using System;
using Assets.CodeBase.View.Controllers;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{
    public class TweenProgress : ControllerBase, IProgress
    {
        public float TurnOnTime = 0.4f;
        public float TurnOffTime = 0.4f;
        public Action<float> OnProgress { get; set; }

        private TweenFloatValue _tweenFloatValue = new TweenFloatValue();

        protected override void OnAwake()
        {
            base.OnAwake();
            // Hooked in OnAwake, so no steps are forwarded before it; subclasses extend
            // OnProgressChanged.
            _tweenFloatValue.OnProgress += OnProgressChanged;
        }

        protected virtual void OnProgressChanged (float p) => OnProgress?.Invoke(p);

        public virtual void TurnOn() => _tweenFloatValue.TurnOn(gameObject, TurnOnTime);

        public void TurnOff() => _tweenFloatValue.TurnOff(gameObject, TurnOffTime);
    }
}
