using System;
using Assets.View.TechArt.PostProcessing;
using UnityEngine;
using Cursor = Assets.CodeBase.View.UI.Cursor;

namespace CodeBase.View.TechArt.PostProcessing.TorchCursor
{
    /// <summary>
    /// Darkens the screen but for a torch light at the cursor: Activate switches the render feature
    /// on and fades its _Fade in over FadeInTime; Deactivate fades it out over FadeOutTime and then
    /// switches the feature off.
    /// </summary>
    public class TorchCursorToggle : MonoBehaviour
    {
        public BlitRenderFeature TorchRenderFeature;
        public float FadeInTime = 1f;
        public float FadeOutTime = 1f;

        private static readonly int Fade = Shader.PropertyToID("_Fade");
        private static readonly int Center = Shader.PropertyToID("_Center");

        private LTDescr _fade;

        public bool IsActive { get; private set; }

        private Material Material => TorchRenderFeature.Material;

        public void Activate()
        {
            IsActive = true;
            TorchRenderFeature.SetActive(true);
            FadeTo(1f, FadeInTime, null);
        }

        public void Deactivate()
        {
            IsActive = false;
            FadeTo(0f, FadeOutTime, () => TorchRenderFeature.SetActive(false));
        }

        /// <summary>
        /// Switches the torch off at once, cancelling a fade in progress.
        /// </summary>
        public void DeactivateImmediate()
        {
            IsActive = false;
            CancelFade();
            Material.SetFloat(Fade, 0f);
            TorchRenderFeature.SetActive(false);
        }

        private void Update()
        {
            // The light follows the cursor while on and while fading out.
            if (!IsActive && _fade == null)
                return;

            Vector2 pos = Cursor.CursorPosition;
            Material.SetVector(Center, new Vector4(pos.x / Screen.width, pos.y / Screen.height, 0, 0));
        }

        private void FadeTo(float to, float time, Action onFaded)
        {
            CancelFade();
            _fade = LeanTween.value(gameObject, value => Material.SetFloat(Fade, value), Material.GetFloat(Fade), to, time)
                .setOnComplete(() =>
                {
                    _fade = null;
                    onFaded?.Invoke();
                });
        }

        private void CancelFade()
        {
            if (_fade == null)
                return;

            LeanTween.cancel(_fade.id);
            _fade = null;
        }
    }
}
