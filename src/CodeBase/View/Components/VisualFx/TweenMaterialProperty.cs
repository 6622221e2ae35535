/*
 * Tweens one float shader property on a renderer's material from Range.MinValue to Range.MaxValue
 * over Time seconds, optionally on Start, and cancels the stored tween when destroyed.
 */
using Common;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    public class TweenMaterialProperty  : MonoBehaviour
    {
        public string PropertyName;
        public float Time;
        public FloatValue Range;
        public Renderer Renderer;
        public bool PlayOnStart;

        private int _propertyHash;

        private LTDescr _tween;
        private void Awake()
        {
            // Hashed once in Awake, so each tween step sets the property by ID.
            _propertyHash = Shader.PropertyToID(PropertyName);
        }

        public void Start()
        {
            if (PlayOnStart)
            {
                Tween();
            }
        }

        public void Tween()
        {
            _tween = LeanTween.value(gameObject, (float v) =>
            {
                Renderer.material.SetFloat(_propertyHash, v);
            }, Range.MinValue, Range.MaxValue, Time);
        }

        private void OnDestroy()
        {
            if(_tween == null)
                return;
            LeanTween.cancel(_tween.id);
            _tween = null;
        }
    }
}
