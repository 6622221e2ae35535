/*
 * Holds the current ProgressData and a register of ISavedProgressReader objects. It has methods to
 * distribute progress to those readers, collect it back and clear state, and it raises
 * LoadingFinished.
 */
using System;
using Assets.CodeBase.Data;
using Infrastructure.Progress;

namespace Data.Services
{
    public interface IProgressService
    {
        ProgressData Progress { get; set; }
        void Register(ISavedProgressReader progressReader);
        void Unregister(ISavedProgressReader progressReader);
        void CleanUp();
        void DistributeProgress();
        void CollectProgress();
        event Action LoadingFinished;
    }
}
