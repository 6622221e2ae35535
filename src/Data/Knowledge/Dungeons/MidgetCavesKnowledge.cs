/*
 * Flags for the caves area, recording which scenes, notes and encounters the player has seen and
 * which fights are won. Every bool starts false, and the prisoner status holds its type's default
 * until it is set.
 */
using CodeBase.Data.Knowledge.Dungeons;

namespace Data.Knowledge.Dungeons
{
  public class MidgetCavesKnowledge
  {
    public bool TraitorsReasonsHeard;
    public bool ControlRoomSeen;
    public bool ShootingRangeSeen;
    public bool LabDoorOpened;
    public bool LabDoorFound;
    public bool ChemicalPuzzleNoteSeen;
    public bool EntranceGuardSeen;
    public bool PartLootersSeen;
    public bool MachineGuardsKilled;
    public bool BossDefeated;
    public bool IntroBossShowed;
    public bool BossAffectedByTaintedPart;
    public bool SecurityHubSeen;
    public bool CavesPipes2Seen;
    public MidgetPrisonerState MidgetPrisonerStatus;
    public bool LakeSupportBeamsSeen;
    public bool LakeSupportBeamsSeen2;
    public bool CavesLakePlaceCheckpointSeen;
    public bool CavesLakePlaceCheckpointTwiceSeen;
    public bool CavesLakeOverviewLoreSeen;
    public bool CavesLakeOverviewEndSeen;
    public bool CavesImpSorrySeen;
    public bool SwordSeen;
    /// <summary>
    /// Created eagerly, so the puzzle state is never null on a new or default instance.
    /// </summary>
    public ChemicalPuzzle ChemicalPuzzle = new ChemicalPuzzle();
  }
}
