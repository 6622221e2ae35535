/*
 * Circus dialog state: a stage value plus boolean flags for scenes seen, characters met and fights
 * won. Each flag stays false until dialog code sets it.
 */
namespace Data.Knowledge.Dungeons.Circus
{
  public class CircusKnowledge
  {
    public CircusDialogStage Stage;
    public bool AlleySusSeen;
    public bool WizardAbtCompereTold;
    public bool AngryMagician;
    public bool AxeSeen;
    public bool MagicianMetAlready;
    public bool TraderMetAlready;
    public bool GoldChestMetAlready;
    public bool AcrobatsSavedSeen;
    public bool WagonPlanSeen;
    public bool BeastmasterSadSeen;
    public bool BeastmasterHappySeen;
    public bool MagicianDefeated;
    public bool FishTouched;
  }
}
