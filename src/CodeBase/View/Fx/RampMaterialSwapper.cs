/*
 * Animates a ramp change on this renderer's material. Each Swap takes the previous offset as the
 * start and the requested one as the target. It then tweens the blend from 0 to 1 over SwapTime,
 * after SwapDelay when that is positive. Subclasses can override the start, per-frame and
 * completion hooks.
 */
using Common;
using UnityEngine;

namespace CodeBase.View.Fx
{
    [RequireComponent(typeof(Renderer))]
    public class RampMaterialSwapper : MonoBehaviour
    {
        public float SwapTime = 0.2f;
        public float SwapDelay;
        protected MaterialWithRamp materialWithRamp = new MaterialWithRamp();
        protected Renderer rampRenderer;
        /// <summary>
        /// Starts at 1, so the first swap transitions from offset 1.
        /// </summary>
        protected float currentOffset = 1;
        protected LTDescr anim;

        protected virtual void Awake()
        {
            rampRenderer = GetComponent<Renderer>();
        }

        public void Swap(float rampOffset)
        {
            // Reads currentOffset before overwriting it so the transition begins at the last
            // requested offset. Example: from 1, Swap(0.3) ramps from 1 to 0.3, then Swap(0.7)
            // ramps from 0.3 to 0.7. Renderer.material returns this renderer's own material
            // instance.
            materialWithRamp.SetRampOffsets(currentOffset, rampOffset, rampRenderer.material);
            currentOffset = rampOffset;

            // Cancels any running tween so two tweens never write the blend at the same time.
            CancelAnimation();

            if (SwapDelay > 0)
            {
                Delay.For(SwapDelay, StartSwapAnimation);
            }
            else
            {
                StartSwapAnimation();
            }
        }

        protected virtual void StartSwapAnimation()
        {
            anim = LeanTween.value(gameObject, LerpPhase, 0, 1, SwapTime)
                .setOnComplete(OnAnimationComplete);
        }

        protected virtual void OnAnimationComplete()
        {
            anim = null;
        }

        protected virtual void LerpPhase(float phase)
        {
            materialWithRamp.SetRampLerp(phase, rampRenderer.material);
        }

        void CancelAnimation()
        {
            if (anim != null)
                LeanTween.cancel(gameObject, anim.id);
        }

        void OnDestroy()
        {
            CancelAnimation();
        }
    }
}
