/*
 * Switches a shader highlight on an Image's material using the HIGHLIGHT keyword and cached
 * property IDs. Enable does nothing while already enabled. Otherwise it sets the keyword, zeroes
 * the highlight position and tweens the highlight range from 0 to _range over 0.2 seconds. Disable
 * removes the keyword and clears the flag without resetting the range.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.Loot
{
    public class ImageHighLighter 
    {
        /// <summary>
        /// Must match a keyword declared by the material's shader, or enabling it has no visible
        /// effect.
        /// </summary>
        private const string HighlightKeyword = "HIGHLIGHT";

        private readonly Image _image;
        private bool _enabled;
        private float _range;

        [UsedImplicitly] 
        private static readonly int HighlightPos = Shader.PropertyToID("_HighlightPos");
        [UsedImplicitly] 
        private static readonly int HighlightColor = Shader.PropertyToID("_HighlightColor");
        [UsedImplicitly] 
        private static readonly int HighlightRange = Shader.PropertyToID("_HighlightRange");

        public ImageHighLighter(Image image)
        {
            _image = image;
            
            // Computed once from the sprite's bounds: a sprite 1.5 units tall gives a range of 3.
            // A later change of sprite does not update it.
            _range = _image.sprite.bounds.size.y *2;
        }

        public void Enable()
        {
            if(_enabled)
                return;
            
            _enabled = true;
            _image.material.EnableKeyword(HighlightKeyword);
            SetPosition();
            AnimateOn();
        }
        
        public void Disable()
        {
            _image.material.DisableKeyword(HighlightKeyword);
            _enabled = false;
        }

        public void SetPosition()
        {
            _image.material.SetVector(HighlightPos, Vector4.zero);
        }

        private void AnimateOn(float time = 0.2f)
        {
            // LeanTween calls SetRange with each intermediate value, and the tween is tied to the
            // image's GameObject.
            LeanTween.value(_image.gameObject, SetRange, 0, _range, time);
        }

        private void SetColorAlpha(float alpha) =>
            _image.material.SetColor(HighlightColor, new Color(1, 1, 1, alpha));

        private void SetRange(float range) =>
            _image.material.SetFloat(HighlightRange, range);
    }
}
