/*
 * Text Animator behaviour for the shakeall tag. All tagged characters shake together by the same
 * offset. Calculate advances the shared time and, each time ShakeInterval passes, flips the
 * horizontal side and picks a new random table index. ApplyEffect then moves each character's
 * vertices by that shared offset, starting after StartDelay and stopping once a positive Duration
 * has passed. The tag modifiers a, i, sd, d and xonly override the library defaults set in
 * SetDefaultValues.
 */
using Febucci.UI.Core;
using UnityEngine;
using UnityEngine.Scripting;

namespace View.SceneText.TextEffects
{
    [Preserve]
    [EffectInfo("shakeall")]
    public class ShakeAllBehaviourEffect : BehaviorBase
    {
        /// <summary>
        /// Upper bound, exclusive, for the random index, so indices run from 0 to 24.
        /// </summary>
        private const int FakeRandomsCount = 25;

        /// <summary>
        /// A value of zero or below means the shake never ends, because ApplyEffect only stops once
        /// Duration is positive and exceeded.
        /// </summary>
        public float Duration = -1;
        public float ShakeStrength;
        public float ShakeInterval;
        public float StartDelay;
        public bool XOnly;

        /// <summary>
        /// These timers and the offset are shared by all characters, which is why they move in
        /// unison.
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
            
            // Reset to -1 so that a tag without a d modifier shakes indefinitely.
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

            // The last index is seeded as well, so the first recalculation avoids repeating it.
            _randIndex = Random.Range(0, FakeRandomsCount);
            _lastRandomIndex = _randIndex;
        }

        /// <summary>
        /// a and i go through the library's ApplyModifierTo; sd and d are parsed as plain floats.
        /// xonly turns on whatever value it is given. After every modifier, the interval is clamped
        /// to 0.002–500 s.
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

                // Even-numbered shakes push right by 1–1.2 and odd-numbered ones push left by the
                // same range, before scaling by strength.
                _offset = _index % 2 == 0 
                    ? Random.Range(1, 1.2f) 
                    : Random.Range(-1, -1.2f);

                _index++;

                RecalculateRandomIndex();
            }
        }
        
        private void RecalculateRandomIndex()
        {
            // Picks a new index from 0 to 24. If it equals the previous one it is bumped by one,
            // and 25 wraps to 0, so two shakes in a row never share an index.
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
            
            // E.g. Shouting's sd=0.25 d=1.3 keeps the characters still for the first 0.25 s,
            // shakes them until 1.3 s, and leaves them still after that.
            if (_timePassed <= StartDelay ||
                Duration > 0f && _timePassed > Duration)
                return;
            
            // The horizontal part comes from the alternating side and the vertical part from the
            // random table unless XOnly is set. Both are scaled by strength and the tag's uniform
            // intensity.
            var moveDir = new Vector3(
                _offset * ShakeStrength * uniformIntensity,
                XOnly ? 0 : RandomDirection().y,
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
