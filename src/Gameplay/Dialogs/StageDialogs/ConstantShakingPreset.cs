/*
 * Shake presets numbered from one, so zero, the default, names no preset.
 */
namespace Gameplay.Dialogs.StageDialogs
{
    public enum ConstantShakingPreset
    {
        HandHeldSoft = 1,
        HandHeldHard = 2,
        EarthquakeSoft = 3,
        EarthquakeHard = 4,
    }
}
