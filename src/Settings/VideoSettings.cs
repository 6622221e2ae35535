/*
 * Holds VSync, fullscreen and resolution in memory and persists them to PlayerPrefs, next to a
 * graphics quality IntSetting. Setting a property only changes the value in memory and raises
 * Updated; Apply writes all values, and Update reloads them, with VSync and fullscreen on and the
 * display-based tier used when nothing is stored.
 */
using System;
using CodeBase.Settings;
using UnityEngine;

namespace Settings
{
  public class VideoSettings
  {
    public event Action Updated;

    private bool _VSync;
    private bool _fullScreen;
    private int _resolution;

    private const string VSyncKey = "VSync";
    private const string FullScreenKey = "FullScreen";
    private const string ResolutionKey = "Resolution";

    private const string VolumetricsKey = "Volumetrics";

    public readonly IntSetting GraphicsQualityModeSettings;

    public VideoSettings()
    {
      // Created before the Update call, because Update reloads it along with the other values.
      GraphicsQualityModeSettings = new IntSetting(VolumetricsKey, 1);
      Update();
    }

    public bool Vsync
    {
      get => _VSync;
      set
      {
        _VSync = value;
        Updated?.Invoke();
      }
    }

    public bool FullScreen
    {
      get => _fullScreen;
      set
      {
        _fullScreen = value;
        Updated?.Invoke();
      }
    }

    public Resolution Resolution
    {
      // Kept as an int so it can go straight to PlayerPrefs; it is cast back on read.
      get => (Resolution)_resolution;
      set
      {
        _resolution = (int)value;
        Updated?.Invoke();
      }
    }

    public VideoVolumetrics CurrentVolumetrics
    {
      get
      {
        // Stored 0 maps to Performance, 1 to Fine and 2 to Ultra; any other number also gives
        // Fine.
        switch (GraphicsQualityModeSettings.Value)
        {
          case 0:
            return VideoVolumetrics.Performance;
          case 1:
            return VideoVolumetrics.Fine;
          case 2:
            return VideoVolumetrics.Ultra;
          default:
            return VideoVolumetrics.Fine;
        }
      }
    }

    public void SetToDefault()
    {
      Vsync = true;
      FullScreen = true;
      // Each of these setters raises Updated, so a reset can fire the event several times.
      Resolution = ResolutionTranslator.DefaultResolution();
      GraphicsQualityModeSettings.SetToDefault();
    }

    public void Apply()
    {
      PlayerPrefs.SetInt(VSyncKey, _VSync ? 1 : 0);
      PlayerPrefs.SetInt(FullScreenKey, _fullScreen ? 1 : 0);
      PlayerPrefs.SetInt(ResolutionKey, _resolution);

      GraphicsQualityModeSettings.Apply();
    }

    public void Update()
    {
      _VSync = PlayerPrefs.GetInt(VSyncKey, 1) == 1;
      _fullScreen = PlayerPrefs.GetInt(FullScreenKey, 1) == 1;
      _resolution = PlayerPrefs.GetInt(ResolutionKey, (int)ResolutionTranslator.DefaultResolution());

      GraphicsQualityModeSettings.Update();

      // Raised once after all values reload, even when nothing changed.
      Updated?.Invoke();
    }
  }
}
