/*
 * Picks a default resolution tier from the main display's width: up to 1280 gives HD, 1281 to 1920
 * gives FullHD, and wider, such as 2560, gives TwoK.
 */
using UnityEngine;

namespace Settings
{
  public static class ResolutionTranslator
  {
    public static Resolution DefaultResolution()
    {
      int width = Display.main.systemWidth;

      if (width <= 1280)
        return Resolution.HD;

      if (width > 1280 && width <= 1920)
        return Resolution.FullHD;

      return Resolution.TwoK;
    }
  }
}
