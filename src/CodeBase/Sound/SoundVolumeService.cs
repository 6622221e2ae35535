/*
 * Drives AudioMixer volume parameters from the sound settings and from registered adjusters.
 * Volumes are handled as 0 to 1 values and converted to decibels for the mixer. Each adjuster
 * registered for a parameter multiplies that parameter's volume on the way in; GetVolume divides
 * them back out. Initialize must follow Construct, since it subscribes to the settings object that
 * Construct assigns, then pushes the current values at once. RefreshParam recomputes one parameter
 * after its adjusters change.
 */
namespace CodeBase.Sound
{
	using CodeBase.View.Components.Sounds;
	using Settings;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Audio;
	using Zenject;

	public class SoundVolumeService : MonoBehaviour, IInitializable
	{
		public AudioMixer Mixer;
		public SoundSettings SoundSettings;
		private InitialSoundVolumes _initialSoundVolume;

		/// <summary>
		/// Adjusters per mixer parameter; a HashSet ignores a repeat registration of the same
		/// adjuster.
		/// </summary>
		private readonly Dictionary<string, HashSet<ISoundVolumeAdjuster>> _volumeAdjusters = new();
		/// <summary>
		/// The mixer's volume for a parameter captured when its first adjuster was registered, as a
		/// 0 to 1 value.
		/// </summary>
		private readonly Dictionary<string, float> _defaultsValues = new();

		[Inject]
		private void Construct(ISettings settings)
		{
			SoundSettings = settings.Sound;
			_initialSoundVolume = new InitialSoundVolumes(SoundSettings);
		}

		public void Initialize()
		{
			SoundSettings.Updated += UpdateMixer;
			UpdateMixer();
		}

		private void UpdateMixer()
		{
			// Runs on every settings change and pushes each value through the adjusters to the
			// mixer.
			foreach (InitialSoundVolumes.ExposedParamValue valuePair in _initialSoundVolume.ParamValues()) 
				SetVolume(valuePair.Name, valuePair.Value);
		}

		public void SetVolume(string mixerParam, float value)
		{
			// With adjusters giving 0.5 and 0.8, a value of 1 becomes 0.4 before the decibel
			// conversion.
			value = ApplyAdjustments(mixerParam, value);
			Mixer.SetFloat(mixerParam, NormalizedTodB(value));
		}

		public bool GetVolume(string mixerParam, out float volume)
		{
			bool result = Mixer.GetFloat(mixerParam, out volume);
			// Converts even when GetFloat failed, so check the returned flag before trusting the
			// volume.
			volume = NormalizedFromdB(volume);
			volume = RemoveAdjustments(mixerParam, volume);

			return result;
		}

		private float ApplyAdjustments(string mixerParam, float value)
		{
			if (_volumeAdjusters.TryGetValue(mixerParam, out HashSet<ISoundVolumeAdjuster> adjusters))
				foreach (ISoundVolumeAdjuster adjuster in adjusters)
					value *= adjuster.VolumeMultiplier(mixerParam);

			return value;
		}

		private float RemoveAdjustments(string mixerParam, float value)
		{
			if (_volumeAdjusters.TryGetValue(mixerParam, out HashSet<ISoundVolumeAdjuster> adjusters))
				foreach (ISoundVolumeAdjuster adjuster in adjusters)
					value /= adjuster.VolumeMultiplier(mixerParam);

			return value;
		}

		/// <summary>
		/// 0.5 gives about -6 dB; 0 and negatives are raised to 0.0001, giving -80 dB, since the
		/// log of zero is undefined.
		/// </summary>
		private static float NormalizedTodB(float normalized) => Mathf.Log10(Mathf.Max(.0001f, normalized)) * 20f;

		/// <summary>
		/// Inverse of NormalizedTodB: -6 dB gives about 0.5 and 0 dB gives 1.
		/// </summary>
		private static float NormalizedFromdB(float db) => Mathf.Pow(10, db / 20f);

		public void RegisterAdjuster(string param, ISoundVolumeAdjuster adjuster)
		{
			if (_volumeAdjusters.ContainsKey(param))
			{
				_volumeAdjusters[param].Add(adjuster);
			}
			else
			{
				_volumeAdjusters.Add(param, new HashSet<ISoundVolumeAdjuster> { adjuster });
				// The default is read only on the first registration, so later registrations keep
				// the first captured value.
				Mixer.GetFloat(param, out float value);
				_defaultsValues.Add(param, NormalizedFromdB(value));
			}
		}

		public void UnregisterAdjuster(string param, ISoundVolumeAdjuster adjuster)
		{
			// The set and the captured default are kept even when the last adjuster is removed.
			if (_volumeAdjusters.TryGetValue(param, out HashSet<ISoundVolumeAdjuster> adjusters))
				adjusters.Remove(adjuster);
		}

		public void RefreshParam(string param)
		{
			// Precondition: the parameter must either be known to the initial volumes or have been
			// registered, or the dictionary lookup throws KeyNotFoundException.
			float value = _initialSoundVolume.HasParam(param) ? 
				_initialSoundVolume.GetExposedParamValue(param) : 
				_defaultsValues[param];
			
			SetVolume(param, value);
		}
	}
}
