/*
 * Migrate returns nothing, so any change it makes is applied to the ProgressData passed in.
 */
using Assets.CodeBase.Data;

namespace CodeBase.Data.Migration
{
    public interface IProgressMigrationService
    {
        void Migrate(ProgressData progressData);
    }
}
