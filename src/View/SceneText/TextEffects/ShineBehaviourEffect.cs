using Febucci.UI.Core;
using UnityEngine;
using UnityEngine.Scripting;

namespace View.SceneText.TextEffects
{
    /// <summary>
    /// Tag shine. The modifiers are f for speed, s for wave size and sd for start delay. The
    /// saturation sweeps while the hue of the base colour is kept.
    /// </summary>
    [Preserve]
    [EffectInfo("shine")]
    public class ShineBehaviourEffect : BehaviorBase
    {
        private float _shiftSpeed = 1.8f;
        private float _shiftWaveSize = 0.08f;
        private float _startDelay;
        private float _timePassed;

        /// <summary>
        /// Default values to use, ignoring default parsing of values.
        /// </summary>
        public override void SetDefaultValues(BehaviorDefaultValues data)
        {
            _shiftSpeed = data.defaults.hueShiftSpeed;
            _shiftWaveSize = data.defaults.hueShiftWaveSize;
        }

        /// <summary>
        /// In case you have custom variables that need to be calculated once per frame, use THIS FUNCTION instead of the constructor.
        /// </summary>
        public override void Calculate()
        {
            base.Calculate();
            _timePassed += time.deltaTime;
        }

        /// <summary>
        /// Used to set modifiers given in the tag. Ex. <eff speed=2>
        /// </summary>
       public override void SetModifier(string modifierName, string modifierValue)
        {
            switch (modifierName)
            {
                case "f":
                    ApplyModifierTo(ref _shiftSpeed, modifierValue);
                    break;
                case "s":
                    ApplyModifierTo(ref _shiftWaveSize, modifierValue);
                    break;
                case "sd":
                    FormatUtils.ParseFloat(modifierValue, out _startDelay);
                    break;
            }

        }


        /// <summary>
        /// Use THIS FUNCTION to modify different aspects of the char's data (position, rotation, scale, vertices, colors)
        /// It will be read by FormattedText and update the mesh.
        /// </summary>
        public override void ApplyEffect(ref CharacterData data, int charIndex)
        {
            if (_timePassed <= _startDelay)
                return;
            
            //Goes through every vertex color the char has
            for (byte i = 0; i < data.colors.Length; i++)
            {
                // The hue comes from the character's original colour, so the shine keeps each
                // character's own hue.
                Color.RGBToHSV(data.tmp_CharInfo.color, out var hue, out _, out _);

                data.colors[i] = Color.HSVToRGB(
                    hue, 
                    Mathf.PingPong(time.timeSinceStart * _shiftSpeed + charIndex * _shiftWaveSize, 1), 
                    1);
            }
        }
        
        public override string ToString() =>
            $"shiftSpeed: {_shiftSpeed}\n" +
            $"shiftWaveSize: {_shiftWaveSize}\n" +
            base.ToString();
    }
}
