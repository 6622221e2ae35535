/*
 * Appearance effect for the sideslam tag. Characters slide into place horizontally, the first half
 * from the left and the rest from the right, and the eased offset shrinks to nothing over
 * effectDuration.
 */
using Febucci.UI.Core;
using UnityEngine;
using UnityEngine.Scripting;

namespace View.SceneText.TextEffects
{
    [Preserve]
    [EffectInfo("sideslam")]
    public class SideSlamAppearanceEffect : AppearanceBase
    {
        private float _amount;
        private Vector2 _direction;
        private int _charactersCount;

        public override void Initialize(int charactersCount)
        {
            // Stored so that ApplyEffect can split the characters into halves.
            _charactersCount = charactersCount;
            base.Initialize(charactersCount);
        }

        public override void SetDefaultValues(AppearanceDefaultValues data)
        {
            _direction = data.defaults.offsetDir;
            // Offset size: ten times the library amplitude, scaled by uniform intensity.
            _amount = 10 * data.defaults.offsetAmplitude * uniformIntensity;
            effectDuration = data.defaults.offsetDuration;
        }
            
        //Main loop
        public override void ApplyEffect(ref CharacterData data, int charIndex)
        {
            // The default direction is replaced for each character. With 5 characters, 5 / 2 = 2,
            // so indices 0–2 come from the left and 3–4 from the right.
            _direction = charIndex <= _charactersCount / 2
                ? Vector2.left
                : Vector2.right;
            
            float time = 1 - data.passedTime / effectDuration; //relative time based on effect duration and character delay
            // The offset is largest when the character appears, where time is 1, and eases to zero
            // at effectDuration, leaving the character at rest in its place.
            TextUtilities.MoveChar(data.vertices, _direction * _amount * Tween.EaseOut(time));
        }
    }
}
