/*
 * Holds the dialog stage reached in the Backyard area.
 */
namespace Data.Knowledge.Dungeons.Backyard
{
  public class BackyardKnowledge
  {
    public BackyardDialogStage Stage;
  }
}
