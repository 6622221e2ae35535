/*
 * Root of the player's knowledge: dialog flags, choices made and the history of player lines. The
 * constructor creates all three, so none of them starts null.
 */
using CodeBase.Data.Knowledge;

namespace Data.Knowledge
{
  public class KnowledgeData
  {
    public DialogKnowledge DialogKnowledge;
    public Choices Choices;
    public PlayerLinesHistory PlayerLinesHistory;

    public KnowledgeData()
    {
      Choices = new Choices();
      DialogKnowledge = new DialogKnowledge();
      PlayerLinesHistory = new PlayerLinesHistory();
    }
  }
}
