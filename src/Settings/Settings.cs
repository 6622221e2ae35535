/*
 * Holds the six settings groups, creating each here, and forwards Update and Apply to all of them
 * in the same order.
 */
using System;
using CodeBase.Settings;
using UnityEngine;

namespace Settings
{
  public class Settings : ISettings
  {
    public event Action Reset;
    public DialogSettings Dialog { get; }
    public SoundSettings Sound { get; }
    public LanguageSettings Language { get; }
    public VideoSettings Video { get; }
    public AccessibilitySettings Accessibility { get; }
    public GameplaySettings Gameplay { get; }

    public Settings()
    {
      Dialog = new DialogSettings();
      Sound = new SoundSettings();
      Language = new LanguageSettings();
      Video = new VideoSettings();
      Accessibility = new AccessibilitySettings();
      Gameplay = new GameplaySettings();
    }

    public void Update()
    {
      Sound.Update();
      Dialog.Update();
      Video.Update();
      Accessibility.Update();
      Gameplay.Update();
      Language.Update();
    }

    public void Apply()
    {
      Sound.Apply();
      Dialog.Apply();
      Video.Apply();
      Accessibility.Apply();
      Gameplay.Apply();
      Language.Apply();
    }

    public void ResetToDefaults()
    {
      // Deletes every PlayerPrefs key, not only settings keys. Video is set to defaults first,
      // then sound, dialog and video reload from the now empty prefs, and the other three groups
      // are set to defaults; the Reset event fires last.
      PlayerPrefs.DeleteAll();

      Video.SetToDefault();
      Sound.Update();
      Dialog.Update();
      Video.Update();
      Accessibility.SetToDefault();
      Gameplay.SetToDefault();
      Language.SetToDefault();
      
      Reset?.Invoke();
    }
  }
}
