/*
 * Text Animator behaviour for the shakeallfalloff tag. It shakes all characters together like
 * shakeall, but with a positive duration the offset shrinks linearly to zero as that time runs
 * out. Damage numbers for critical and heavy hits use it with a=2.0 i=0.05 sd=0.05 d=0.5.
 * Calculate advances the shared timer and, after each interval, swaps the horizontal side and
 * rerolls the random index. ApplyEffect moves each character's vertices by the faded offset.
 */
using Febucci.UI.Core;
using UnityEngine;
using UnityEngine.Scripting;

namespace View.SceneText.TextEffects
{
    [Preserve]
    [EffectInfo("shakeallfalloff")]
    public class ShakeAllFalloffBehaviourEffect : BehaviorBase
    {
        private const int FakeRandomsCount = 25;

        /// <summary>
        /// A value of zero or below means the shake neither ends nor fades.
        /// </summary>
        public float Duration = -1;
        public float ShakeStrength;
        public float ShakeInterval;
        public float StartDelay;
        public bool XOnly;

        /// <summary>
        /// One timer and one offset serve all characters, so the whole text moves as one block.
        /// </summary>
        private float _timeFromLastShake;
        private float _timePassed;
        private int _index;
        private float _offset;
        private int _lastRandomIndex;
        private int _randIndex;

        /// <summary>
        /// Default values to use, ignoring default parsing of values.
        /// </summary>
        public override void SetDefaultValues(BehaviorDefaultValues data)
        {
            ShakeInterval = data.defaults.shakeDelay;
            ShakeStrength = data.defaults.shakeStrength;
            
            // Reset so that a tag without d shakes indefinitely at full strength.
            Duration = -1;

            ClampValues();
        }

        //Makes sure our values are within the valid range
        private void ClampValues()
            => ShakeInterval = Mathf.Clamp(ShakeInterval, 0.002f, 500f);

        public override void Initialize(int charactersCount)
        {
            base.Initialize(charactersCount);
            _index = 0;

            // The previous index is seeded too, so the first reroll differs from the starting
            // index.
            _randIndex = Random.Range(0, FakeRandomsCount);
            _lastRandomIndex = _randIndex;
        }

        /// <summary>
        /// a and i are applied through ApplyModifierTo; sd and d are read as plain floats; xonly is
        /// enabled by its presence alone. The interval is clamped to 0.002–500 s afterwards.
        /// </summary>
        public override void SetModifier(string modifierName, string modifierValue)
        {
            switch (modifierName)
            {
                case "a":
                    ApplyModifierTo(ref ShakeStrength, modifierValue);
                    break;

                case "i":
                    ApplyModifierTo(ref ShakeInterval, modifierValue);
                    break;

                case "sd":
                    FormatUtils.ParseFloat(modifierValue, out StartDelay);
                    break;
                
                case "d":
                    FormatUtils.ParseFloat(modifierValue, out Duration);
                    break;
                
                case "xonly":
                    XOnly = true;
                    break;

            }

            ClampValues();
        }

        public override void Calculate()
        {
            _timeFromLastShake += time.deltaTime;
            _timePassed += time.deltaTime;

            //Randomizes offset side while shaking
            if (_timeFromLastShake >= ShakeInterval)
            {
                _timeFromLastShake = 0;

                // Sides alternate, right on even shakes and left on odd ones, with a size of 1 to
                // 1.2.
                _offset = _index % 2 == 0 
                    ? Random.Range(1, 1.2f) 
                    : Random.Range(-1, -1.2f);

                _index++;

                RecalculateRandomIndex();
            }
        }
        
        private void RecalculateRandomIndex()
        {
            // An index equal to the previous one is bumped by one, wrapping to 0 at 25, so
            // consecutive shakes always differ.
            _randIndex = Random.Range(0, FakeRandomsCount);

            if (_lastRandomIndex == _randIndex)
            {
                _randIndex++;

                if (_randIndex >= FakeRandomsCount)
                    _randIndex = 0;
            }

            _lastRandomIndex = _randIndex;
        }

        public override void ApplyEffect(ref CharacterData data, int charIndex)
        {
            Vector3 RandomDirection() =>
                TextUtilities.fakeRandoms[Mathf.RoundToInt(_randIndex % 24)] 
                * ShakeStrength * uniformIntensity;
            
            // Characters stay still during the start delay and after a positive duration has
            // passed.
            if (_timePassed <= StartDelay ||
                Duration > 0f && _timePassed > Duration)
                return;

            // The decay scales only this frame's offset and leaves the stored strength untouched.
            // Without a positive duration there is no decay.
            var falloff = Duration > 0f ? 1f - _timePassed / Duration : 1f;

            // E.g. at 0.3 s into a d=0.5 shake the falloff is 0.4, so with a=2 the horizontal
            // offset is 0.8–0.96 times uniformIntensity, reaching 0 at 0.5 s.
            var moveDir = new Vector3(
                _offset * ShakeStrength * falloff * uniformIntensity,
                XOnly ? 0 : RandomDirection().y * falloff,
                0
            );
            TextUtilities.MoveChar(data.vertices, moveDir);
        }

        public override string ToString() =>
            $"shake interval: {ShakeInterval}\n" +
            $"strength: {ShakeStrength}" +
            $"duration: {Duration}" + 
            $"start delay: {StartDelay}\n" + 
            base.ToString();
    }
}
