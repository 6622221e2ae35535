/*
 * Reads, writes, backs up, restores and deletes ProgressData per profile name. Reading and writing
 * return RSG promises, so callers chain work with Then rather than blocking; ReadOrInitialize
 * resolves with a ProgressData for the profile. Loading and resetting the start config are
 * separate synchronous calls.
 */
using System.Collections.Generic;
using Assets.CodeBase.Data;
using RSG;

namespace Data.Services
{
    public interface IReadWriteProgressService
    {
        IEnumerable<string> Profiles { get; }
        bool HasAnyProgress();
        string LastUsedProfile();
        bool HasProgress(string profile);
        IPromise<ProgressData> ReadOrInitialize(string profile);
        IPromise Write(ProgressData progress);
        void Delete(string profile);
        void DeleteAll();
        void LoadStartConfig(string path);
        void ResetStartConfig();
        IPromise DoBackup(ProgressData progress);
        void Restore(string profile);
        bool HasBackup(string profile);
        IPromise<IEnumerable<ProgressData>> GetProfiles();
    }
}
