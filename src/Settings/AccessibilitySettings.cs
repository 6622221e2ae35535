/*
 * Groups three on/off accessibility settings (camera shake and text shake default to on, subtitles
 * default to off) and forwards reset, apply and update calls to each of them in the same order.
 * Only Update raises Updated, and it does so after all three settings have refreshed.
 */
using CodeBase.Settings;
using System;


namespace Settings
{
  public class AccessibilitySettings
  {
    private const string CameraShakeKey = "CameraShake";
    private const string TextShakeKey = "TextShake";
    private const string SubtitleKey = "Subtitle";

    public readonly BoolSettings CameraShakeSettings;
    public readonly BoolSettings TextShakeSettings;

    public readonly BoolSettings SubtitleSettings;
    /// <summary>
    /// SetToDefault and Apply never raise this, so listeners that need the new values must wait for
    /// a call to Update.
    /// </summary>
    public event Action Updated;
    
    public AccessibilitySettings()
    {
      CameraShakeSettings = new BoolSettings(CameraShakeKey, true);
      TextShakeSettings = new BoolSettings(TextShakeKey, true);
      
      SubtitleSettings = new BoolSettings(SubtitleKey, false);
    }

    public void SetToDefault()
    {
      CameraShakeSettings.SetToDefault();
      TextShakeSettings.SetToDefault();
      
      SubtitleSettings.SetToDefault();
    }

    public void Apply()
    {
      CameraShakeSettings.Apply();
      TextShakeSettings.Apply();
      
      SubtitleSettings.Apply();
    }

    public void Update()
    {
      CameraShakeSettings.Update();
      TextShakeSettings.Update();
      
      SubtitleSettings.Update();
      
      Updated?.Invoke();
    }
  }
}
