/*
 * Runs three save migrations in a fixed order on one ProgressData. Each migration changes the data
 * in place and decides from the save's version whether it acts at all.
 */
using Assets.CodeBase.Data;

namespace CodeBase.Data.Migration
{
  public class ProgressMigrationService : IProgressMigrationService
  {
    private readonly BossOutroMigration _bossOutroMigration;
    private readonly RemovedCheckpointsMigration _removedCheckpointsMigration;
    private readonly SavePositionMigration _savePositionMigration;

    public ProgressMigrationService(SavePositionMigration savePositionMigration, BossOutroMigration bossOutroMigration,
      RemovedCheckpointsMigration removedCheckpointsMigration)
    {
      _removedCheckpointsMigration = removedCheckpointsMigration;
      _savePositionMigration = savePositionMigration;
      _bossOutroMigration = bossOutroMigration;
    }

    public void Migrate(ProgressData progressData)
    {
      // Every migration receives the same object, so later ones see any changes made by earlier
      // ones.
      _savePositionMigration.Migrate(progressData);
      _removedCheckpointsMigration.Migrate(progressData);
      _bossOutroMigration.Migrate(progressData);
    }
  }
}
