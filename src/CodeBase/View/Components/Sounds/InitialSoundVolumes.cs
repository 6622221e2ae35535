/*
 * Maps audio mixer exposed-parameter names to getters on SoundSettings, so each value is read from
 * the settings when it is requested, not fixed at construction. Several parameters can share one
 * setting: both fx parameters read FxVolume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeBase.Settings;

namespace CodeBase.View.Components.Sounds
{
  public class InitialSoundVolumes
  {
    public struct ExposedParamValue
    {
      public readonly string Name;
      public readonly float Value;

      public ExposedParamValue(string name, float value)
      {
        Name = name;
        Value = value;
      }
    }
    
    private const string MasterVolumeParam = "masterVolume";
    private const string AmbientVolumeParam = "ambientVolume";
    private const string VoiceVolumeParam = "voiceVolume";

    private readonly string[] _fxVolumeParams =
    {
      "fxMasterVolume",
      "fxDryMasterVolume"
    };

    private readonly string[] _musicVolumeParams =
    {
      "musicMasterVolume"
    };

    /// <summary>
    /// Filled with Dictionary.Add, so a name listed twice would throw in the constructor.
    /// </summary>
    private readonly Dictionary<string, Func<float>> _volumeValues = new Dictionary<string, Func<float>>();

    public InitialSoundVolumes(SoundSettings settings)
    {
      _volumeValues.Add(MasterVolumeParam, () => settings.MasterVolume);
      _volumeValues.Add(AmbientVolumeParam, () => settings.AmbientVolume);
      _volumeValues.Add(VoiceVolumeParam, () => settings.VoiceVolume);

      foreach (string param in _fxVolumeParams) 
        _volumeValues.Add(param, () => settings.FxVolume);
      
      foreach (string param in _musicVolumeParams) 
        _volumeValues.Add(param, () => settings.MusicVolume);
    }

    /// <summary>
    /// LINQ here is lazy, so each enumeration reads the current settings again.
    /// </summary>
    public IEnumerable<ExposedParamValue> ParamValues() =>
      _volumeValues.Select(e => new ExposedParamValue(e.Key, e.Value()));

    public bool HasParam(string param) => 
      _volumeValues.ContainsKey(param);

    /// <summary>
    /// Throws KeyNotFoundException for an unknown name, so check HasParam first.
    /// </summary>
    public float GetExposedParamValue(string param) => 
      _volumeValues[param].Invoke();
  }
}
