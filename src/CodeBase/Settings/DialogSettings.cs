/*
 * Holds the dialog speed, loaded from and saved to PlayerPrefs and kept within 0.5 to 2.5, plus a
 * hold time for statements. Changing the speed or reloading it raises Updated; Apply writes only
 * the speed back.
 */
namespace CodeBase.Settings
{
	using System;
	using UnityEngine;

	public class DialogSettings
	{
		public event Action Updated;

		private const string DialogSpeedKey = "DialogSpeed";

		public const float MinDialogSpeed = .5f;
		public const float MaxDialogSpeed = 2.5f;

		/// <summary>
		/// Not loaded from or saved to PlayerPrefs.
		/// </summary>
		public float HoldStatementTime = 1f;
		
		private float _dialogSpeed;

		/// <summary>
		/// Loads the stored speed at construction, before any listener can be attached.
		/// </summary>
		public DialogSettings() => Update();

		public float DialogSpeed
		{
			get => ClampedSpeed(_dialogSpeed);
			set
			{
				_dialogSpeed = ClampedSpeed(value);
				Updated?.Invoke();
			}
		}

		public void Apply()
		{
			PlayerPrefs.SetFloat(DialogSpeedKey, _dialogSpeed);
		}

		/// <summary>
		/// Reads the stored speed, defaulting to 1, and clamps it, so a stored 3 becomes 2.5.
		/// </summary>
		public void Update()
		{
			_dialogSpeed = Mathf.Clamp(PlayerPrefs.GetFloat(DialogSpeedKey, 1f), MinDialogSpeed, MaxDialogSpeed);
			Updated?.Invoke();
		}

		private float ClampedSpeed(float value) => Mathf.Clamp(value, MinDialogSpeed, MaxDialogSpeed) <= 0 ? 1f : Mathf.Clamp(value, MinDialogSpeed, MaxDialogSpeed);
	}
}
