/*
 * Holds the current profile as a settable string and is disposable.
 */
using System;

namespace CodeBase.Data.Services
{
    public interface ICurrentProfileService : IDisposable
    {
        string Value { get; set; }
    }
}
