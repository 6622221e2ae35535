/*
 * String helpers for composing text conditionally, plus a mapping from constant shaking presets to
 * name strings.
 */
using System;

namespace Gameplay.Dialogs.StageDialogs
{
  public static class CleanCodeExtensions
  {
    public static string ConstantPresetName(this ConstantShakingPreset preset)
    {
      switch (preset)
      {
        case ConstantShakingPreset.HandHeldSoft: return "HandheldSoft";
        case ConstantShakingPreset.HandHeldHard: return "HandheldHard";
        case ConstantShakingPreset.EarthquakeSoft: return "EarthquakeSoft";
        case ConstantShakingPreset.EarthquakeHard: return "EarthquakeHard";
        // Any value not listed above, including an out-of-range cast, gets the same name as
        // EarthquakeHard.
        default: return "EarthquakeHard";
      }
    }

    public static string Append(this string initial, Func<string> with, object @for) =>
      @for == null ? initial : $"{initial} {with()}";

    public static string As(this string initial, Func<string> changeTo, object @for) =>
      @for == null ? initial : changeTo();

    public static string Otherwise(this string initial, string alternative) => initial ?? alternative;
  }
}
