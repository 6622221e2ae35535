/*
 * Wraps one integer stored in PlayerPrefs under a fixed key, with a default used when the key is
 * missing. Every assignment to Value raises Updated; values reach PlayerPrefs only when Apply is
 * called.
 */
namespace CodeBase.Settings
{
	using System;
	using UnityEngine;

	public class IntSetting
	{
		private readonly string _key;
		private int _value;
		private readonly int _default;

		public event Action Updated;

		public int Value
		{
			get => _value;
			set
			{
				_value = value;
				Updated?.Invoke();
			}
		}

		public IntSetting(string key, int @default)
		{
			_key = key;
			_default = @default;
			// Loads the stored value at construction; the Updated raised here reaches no listener
			// yet.
			Update();
		}

		/// <summary>
		/// Changes only the in-memory value; call Apply to store it.
		/// </summary>
		public void SetToDefault() => Value = _default;

		public void Apply() => PlayerPrefs.SetInt(_key, Value);


		public void Update() => Value = PlayerPrefs.GetInt(_key, _default);
	}
}
