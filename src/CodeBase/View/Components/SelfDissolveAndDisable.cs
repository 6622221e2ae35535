/*
 * On each enable, builds a LeanTween sequence that waits FuseLength, raises OnFuseOver, animates
 * the renderer's _Dissolve shader value from 0 to 1 over DissolveTime, then raises OnDisable and
 * deactivates the object. The dissolve value is reset to 0 both on enable and after disabling, so
 * a reused object starts fully visible.
 */
using Assets.CodeBase.Common.Extensions;
using Common;
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.View.Components
{
    public class SelfDissolveAndDisable : MonoBehaviour
    {
        public FloatValue FuseLength = new(0.1f);
        public FloatValue DissolveTime = new(1f);

        public Renderer Renderer;
        public UnityEvent OnFuseOver = new();
        /// <summary>
        /// This is a UnityEvent field, invoked from SelfDisable.
        /// </summary>
        public UnityEvent OnDisable = new();

        private LTSeq _anim;
        private static readonly int ShaderPropertyDissolve = Shader.PropertyToID("_Dissolve");

        private void OnEnable()
        {
            Dissolve(0);

            _anim = LeanTween.sequence(true);
            _anim.append(FuseLength.Value());
            _anim.append(OnFuseIsOver);

            float dissolveTime = DissolveTime.Value();

            // A near-zero dissolve time skips the tween and goes straight from the fuse to
            // disabling.
            if (dissolveTime > float.Epsilon)
            {
                _anim.append(LeanTween.value(gameObject, Dissolve, 0, 1, dissolveTime));
            }

            _anim.append(SelfDisable);
        }

        private void OnFuseIsOver() => OnFuseOver?.Invoke();

        private void Dissolve(float t)
        {
            if (Renderer)
            {
                // Renderer.material works on this renderer's own material instance, so other
                // renderers that share the asset are not changed.
                Renderer.material.SetFloat(ShaderPropertyDissolve, t);
            }
        }

        void OnDestroy()
        {
            if (_anim != null)
            {
                // Cancels the running sequence so that its steps do not run after the object is
                // destroyed.
                LeanTween.cancel(_anim.id);
                _anim = null;
            }
        }

        private void SelfDisable()
        {
            _anim = null;
            OnDisable?.Invoke();
            Dissolve(0);
            this.DeactivateGameObject();
        }
    }
}
