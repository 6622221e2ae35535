/*
 * Holds serializable display data for one spell effect: icons, a localized description plus a key
 * string, and a text colour that defaults to white.
 */
using System;
using I2.Loc;
using UnityEngine;

namespace CodeBase.Gameplay.Mechanics.Skills.Metadata
{
    [Serializable]
    public class EffectMetadata
    {
        public Sprite Icon;
        public LocalizedString DescriptionLocalized;
        [TextAreaAttribute]
        public string DescriptionKey;
        public string Description
        {
            // Relies on LocalizedString's implicit conversion to string.
            get => DescriptionLocalized;
            set => DescriptionKey = value;
        }
        public Color DescriptionColor = Color.white;
        public Sprite HintIcon;
        public Sprite MouseHintIcon;
    }
}
