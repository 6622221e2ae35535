/*
 * Loads entities from ProgressData and writes them back, can preserve effect data for later
 * rehydration, and has a CleanUp call.
 */
using Assets.CodeBase.Data;

namespace Infrastructure.EntitySerialization
{
    public interface IEntitySerializationService
    {
        void LoadProgress(ProgressData progress);
        void UpdateProgress(ProgressData progress);
        void PreserveEffectData();
        void HydrateFromPreserved();
        void CleanUp();
    }
}
