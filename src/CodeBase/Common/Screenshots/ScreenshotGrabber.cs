/*
 * Saves a PNG of the screen named from the local date and time to the second, so two captures in
 * the same second share a name.
 */
using System;
using UnityEngine;

namespace CodeBase.Common.Screenshots
{
    public class ScreenshotGrabber
    {
        public static void SaveNewScreenShot()
        {
            ScreenCapture.CaptureScreenshot($"screenshot_{DateTime.Now:MM-dd-yy (HH-mm-ss)}.png");
        }
    }
}
