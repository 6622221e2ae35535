/*
 * Helpers for listener fields passed by ref. Create builds a new T only when the field is null.
 * Dispose disposes a non-null field and then resets it to default, so a later Create makes a fresh
 * instance.
 */
using System;

namespace CodeBase.Infrastructure.GogGalaxy
{
    public static class Listener
    {
        public static void Create<T>(ref T listener) where T : new()
        {
            if (listener != null) return;

            listener = new T();
        }

        public static void Dispose<T>(ref T listener)
            where T : IDisposable
        {
            if (listener != null)
                listener.Dispose();
            
            listener = default;
        }
    }
}
