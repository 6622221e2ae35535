/*
 * Sets a 1280x720 minimum window size when Zenject initializes it, and resets that limit on
 * dispose.
 */
using System;
using Zenject;

namespace CodeBase.Infrastructure.Resolutions
{
    public class ResolutionSetter : IInitializable, IDisposable
    {
        public void Initialize() =>
            MinimumWindowSize.Set(1280, 720);

        public void Dispose() =>
            MinimumWindowSize.Reset();
    }
}
