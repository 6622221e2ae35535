/*
 * Boolean flags for Challenge dialog events seen and fights won; every flag starts false.
 */
namespace Data.Knowledge.Dungeons.Challenge
{
  public class ChallengeKnowledge
  {
    public bool JammedDoorSeen;
    public bool BetDialogSeen;
    public bool ElementalSpiderDefeated;
    public bool SewerChaseSeen;
    public bool PaperDragonDefeated;
    public bool ImpEatingBastard;
  }
}
