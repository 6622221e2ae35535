/*
 * Groups the dialog, sound, language, video, accessibility and gameplay settings, with Update,
 * Apply and ResetToDefaults calls and a Reset event.
 */
using System;

namespace CodeBase.Settings
{
    public interface ISettings
    {
        event Action Reset;
        
        DialogSettings Dialog { get; }
        SoundSettings Sound { get; }
        LanguageSettings Language { get; }
        /// <summary>
        /// global:: is needed because inside the namespace CodeBase.Settings a bare Settings
        /// resolves to that namespace, not to the root Settings namespace that holds these types.
        /// </summary>
        global::Settings.VideoSettings Video { get; }
        global::Settings.AccessibilitySettings Accessibility { get; }
        GameplaySettings Gameplay { get; }

        void Update();
        void Apply();
        void ResetToDefaults();
    }
}
