/*
 * Adds writing progress back to the read-only ISavedProgressReader contract.
 */
using Assets.CodeBase.Data;

namespace Infrastructure.Progress
{
    public interface ISavedProgress : ISavedProgressReader
    {
        void UpdateProgress(ProgressData progress);
    }
}
