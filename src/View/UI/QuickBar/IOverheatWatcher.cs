/*
 * Receives a float overheat value and can be deactivated.
 */
namespace View.UI.QuickBar
{
  public interface IOverheatWatcher
  {
    void SetOverheat(float value);

    void Deactivate();
  }
}
