/*
 * Groups the parry-indicator and difficulty settings, each an IntSetting persisted under its own
 * key. The group's SetToDefault, Apply and Update pass the call to both settings; only Update
 * raises the group's own Updated event, after both have reloaded.
 */
namespace CodeBase.Settings
{
	using System;

	public class GameplaySettings
	{
		public event Action Updated;

		private const string ParryIndicatorTimed = "ParryIndicatorTimed";
		private const string DifficultyModeTimed = "DifficultyModeTimed";

		public readonly IntSetting ParryIndicatorSettings;
		public readonly IntSetting DifficultyModeSettings;

		/// <summary>
		/// Maps the stored integer to a difficulty; any value that matches none of the three cases
		/// reads as Normal.
		/// </summary>
		public GameplayDifficulty CurrentDifficulty => DifficultyModeSettings.Value switch
		{
			(int) GameplayDifficulty.Easy => GameplayDifficulty.Easy,
			(int) GameplayDifficulty.Normal => GameplayDifficulty.Normal,
			(int) GameplayDifficulty.Hard => GameplayDifficulty.Hard,
			_ => GameplayDifficulty.Normal
		};

		public GameplaySettings()
		{
			// A missing parry key loads as 0 and a missing difficulty key as 1.
			ParryIndicatorSettings = new IntSetting(ParryIndicatorTimed, 0);
			DifficultyModeSettings = new IntSetting(DifficultyModeTimed, 1);
		}

		public void SetToDefault()
		{
			ParryIndicatorSettings.SetToDefault();
			DifficultyModeSettings.SetToDefault();
		}

		public void Apply()
		{
			ParryIndicatorSettings.Apply();
			DifficultyModeSettings.Apply();
		}

		public void Update()
		{
			ParryIndicatorSettings.Update();
			DifficultyModeSettings.Update();
			Updated?.Invoke();
		}
	}
}
