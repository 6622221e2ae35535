/*
 * Holds five volume levels (master, music, effects, ambient, voice) that are loaded from
 * PlayerPrefs, changed through properties that each raise Updated, and written back by Apply.
 * Loaded values are clamped to 0 to 1; the setters store whatever they are given.
 */
namespace CodeBase.Settings
{
	using System;
	using UnityEngine;

	public class SoundSettings
	{
		private const string Master = "MasterVolume";
		private const string Music = "MusicVolume";
		private const string FX = "FxVolume";
		private const string Ambient = "AmbientVolume";
		private const string Voice = "VoiceVolume";

		private float _ambient;
		private float _master;
		private float _music;
		private float _fx;
		private float _voice;

		public event Action Updated;

		public SoundSettings() => Update();

		public float MasterVolume
		{
			get => _master;
			set
			{
				_master = value;
				Updated?.Invoke();
			}
		}

		public float MusicVolume
		{
			get => _music;
			set
			{
				_music = value;
				Updated?.Invoke();
			}
		}

		public float FxVolume
		{
			get => _fx;
			set
			{
				_fx = value;
				Updated?.Invoke();
			}
		}

		public float AmbientVolume
		{
			get => _ambient;
			set
			{
				_ambient = value;
				Updated?.Invoke();
			}
		}

		public float VoiceVolume
		{
			get => _voice;
			set
			{
				_voice = value;
				Updated?.Invoke();
			}
		}

		public void Apply()
		{
			PlayerPrefs.SetFloat(FX, _fx);
			PlayerPrefs.SetFloat(Music, _music);
			PlayerPrefs.SetFloat(Master, _master);
			PlayerPrefs.SetFloat(Ambient, _ambient);
			PlayerPrefs.SetFloat(Voice, _voice);
		}

		public void Update()
		{
			// Missing keys default to full volume, except master, which defaults to 0.7; a stored
			// 1.5 is clamped to 1.
			_ambient = Mathf.Clamp01(PlayerPrefs.GetFloat(Ambient, 1));
			_fx = Mathf.Clamp01(PlayerPrefs.GetFloat(FX, 1));
			_music = Mathf.Clamp01(PlayerPrefs.GetFloat(Music, 1));
			_master = Mathf.Clamp01(PlayerPrefs.GetFloat(Master, .7f));
			_voice = Mathf.Clamp01(PlayerPrefs.GetFloat(Voice, 1));
			// Raised once after all five values are loaded rather than once per value.
			Updated?.Invoke();
		}
	}
}
