/*
 * Serializable named float animation: CreateTween builds a LeanTween value tween from StartValue
 * to EndValue, and each step stores Current and passes the whole object to OnChanged.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{
    [Serializable]
   public class ValueAnimation 
    {
        public string Name;
        
        public float StartValue;
        public float EndValue;
        public float AnimationTime;
        public Action<ValueAnimation> OnChanged;

        private float _current;

        public float Current
        {
            get => _current;
        }

        /// <summary>
        /// Returns the LTDescr, so the caller can chain settings or keep it for cancellation.
        /// </summary>
        public LTDescr CreateTween(GameObject gameObject) =>
            LeanTween.value(gameObject, Progress, StartValue, EndValue, AnimationTime);


        private void Progress(float v)
        {
            _current = v;
            OnChanged?.Invoke(this);
        }
    }
}
