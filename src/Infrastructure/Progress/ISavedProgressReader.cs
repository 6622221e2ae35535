/*
 * Reads state from ProgressData; ISavedProgress extends it with UpdateProgress.
 */
using Assets.CodeBase.Data;

namespace Infrastructure.Progress
{
    public interface ISavedProgressReader
    {
        void LoadProgress(ProgressData progress);
    }
}
