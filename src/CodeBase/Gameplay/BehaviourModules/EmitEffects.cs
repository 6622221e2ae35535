/*
 * Repeatedly emits a list of effects at a transform's position while switched on. FixedUpdate
 * compares Game.Time.Current with the last emit time and Interval. Emit optionally fires an
 * animator trigger and creates each effect, using the set producer or else the environment
 * producer. SwitchOn and SwitchOff toggle the flag, and the EmitParams overload first replaces the
 * effect list and interval. Enabling switches emission on only when ActiveOnAwake is set, while
 * disabling switches it off.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules
{
    public class EmitEffects : BehaviourModule
    {
        public Transform EmitPoint;
        public bool ActiveOnAwake;
        public float Interval;
        public bool AnimateOnEmit;
        public Animator Animator;
        public string OnEmitTriggerName;
        public List<EffectDescription> EffectsToEmit = new List<EffectDescription>();

        private IAffectable _producer;
        private float _lastEmitTime;
        private bool _isOn;
        private int _onEmitTriggerHash;

        protected override void OnAwake()
        {
            base.OnAwake();

            if (AnimateOnEmit)
            {
                // The trigger hash is computed once here, and only when AnimateOnEmit is set, so
                // Emit reuses it instead of hashing the name on every emit.
                _onEmitTriggerHash = Animator.StringToHash(OnEmitTriggerName);
            }
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            if (ActiveOnAwake)
            {
                SwitchOn();
            }
        }
        
        protected override void OnDisabled()
        {
            base.OnDisabled();

            if (_isOn)
            {
                SwitchOff();
            }
        }

        private void FixedUpdate()
        {
            // Example: with Interval 2 and the last emit at 10.0, the check skips at 11.5 and
            // emits at 12.0. Because _lastEmitTime starts at 0, the first emit happens once the
            // clock reaches Interval.
            if (!_isOn || Assets.CodeBase.Common.Game.Time.Current - _lastEmitTime < Interval)
            {
                return;
            }

            Emit();
        }

        public void SetProducer(IAffectable producer) => _producer = producer;

        private void Emit()
        {
            if (AnimateOnEmit)
            {
                Animator.SetTrigger(_onEmitTriggerHash);
            }
            
            foreach (EffectDescription effect in EffectsToEmit)
            {
                // Without a SetProducer call, effects are attributed to
                // EnvironmentProducer.Instance.
                CreateEffectEntity.AsEffect(effect, _producer ?? EnvironmentProducer.Instance, EmitPoint.position, true);
                _lastEmitTime = Assets.CodeBase.Common.Game.Time.Current;
            }
        }

        public void SwitchOn() => _isOn = true;

        public void SwitchOn(EmitParams emitParams)
        {
            // Effects and interval are replaced by those in emitParams on each call.
            EffectsToEmit.Clear();
            // AddRange copies the elements, so later edits to the EmitParams list do not reach
            // this component. A null list makes AddRange throw.
            EffectsToEmit.AddRange(emitParams.EffectsToEmit);
            Interval = emitParams.Interval;
            SwitchOn();
        }

        public void SwitchOff() => _isOn = false;
    }
}
