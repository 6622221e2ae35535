using UnityEngine;

namespace CodeBase.Infrastructure.Resolutions
{
    /// <summary>
    /// Keeps the game window from being made smaller than the set size; a window already smaller
    /// is enlarged at once. Reset lifts the limit.
    /// </summary>
    public static class MinimumWindowSize
    {
        public static int Width { get; private set; }
        public static int Height { get; private set; }

        public static void Set(int width, int height)
        {
            Width = width;
            Height = height;

            if (Screen.width < width || Screen.height < height)
                Screen.SetResolution(Mathf.Max(Screen.width, width), Mathf.Max(Screen.height, height), Screen.fullScreen);
        }

        public static void Reset()
        {
            Width = 0;
            Height = 0;
        }
    }
}
