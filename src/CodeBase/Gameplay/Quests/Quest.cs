/*
 * Runtime quest state: the id and main flag copied from its config, plus the currently active
 * step.
 */
namespace CodeBase.Gameplay.Quests
{
  public class Quest
  {
    public QuestId Id;
    public QuestStep ActiveStep;
    public bool Main;
    
    public Quest(QuestConfig config, QuestStep activeStep)
    {
      Id = config.Id;
      ActiveStep = activeStep;
      Main = config.Main;
    }
  }
}
