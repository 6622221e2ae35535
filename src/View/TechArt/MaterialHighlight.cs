/*
 * Drives a HIGHLIGHT shader keyword on a sprite's material, placing the highlight above the sprite
 * and fading its colour in. Enable is ignored while already enabled. Otherwise it places the
 * highlight, turns the keyword on and tweens alpha from 0 to 0.9 over 0.2 seconds. Disable turns
 * the keyword off and clears the flag, so the next Enable runs again.
 */
using UnityEngine;

namespace View.TechArt
{
    public class MaterialHighlight
    {
        private const string HighlightKeyword = "HIGHLIGHT";

        private readonly int _highlightPos = Shader.PropertyToID("_HighlightPos");
        private readonly int _highlightColor = Shader.PropertyToID("_HighlightColor");
        private readonly int _highlightRange = Shader.PropertyToID("_HighlightRange");
        private readonly SpriteRenderer _spriteRenderer;
        private bool _enabled;

        public MaterialHighlight(SpriteRenderer spriteRenderer) => 
            _spriteRenderer = spriteRenderer;

        public void Enable()
        {
            if (_enabled) return;

            _enabled = true;
            SetPosition();
            _spriteRenderer.material.EnableKeyword(HighlightKeyword);
            AnimateOn();
        }

        public void Disable()
        {
            if (_spriteRenderer != null)
                _spriteRenderer.material.DisableKeyword(HighlightKeyword);
            _enabled = false;
        }

        public void SetPosition()
        {
            // The centre sits 0.7 sprite heights above the transform and the range is twice that:
            // a sprite 2 units tall gives offset 1.4 and range 2.8.
            float size = _spriteRenderer.bounds.size.y * 0.7f;
            _spriteRenderer.material.SetVector(_highlightPos, _spriteRenderer.transform.position + new Vector3(0, size, 0));
            _spriteRenderer.material.SetFloat(_highlightRange, size * 2);
        }

        private void AnimateOn(float time = 0.2f) =>
            LeanTween.value(_spriteRenderer.gameObject, SetColorAlpha, 0, 0.9f, time);

        private void SetColorAlpha(float alpha) => 
            _spriteRenderer.material.SetColor(_highlightColor, new Color(1, 1, 1, alpha));
    }
}
