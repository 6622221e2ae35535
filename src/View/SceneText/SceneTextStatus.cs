/*
 * Outcome of scene text: shown (0) or skipped (1).
 */
namespace View.SceneText
{
  public enum SceneTextStatus
  {
    Shown,
    Skipped
  }
}
