/*
 * Per-profile summary: session count, name, seconds played as a double, and a screen path.
 */
namespace CodeBase.Data
{
  public class ProfileData
  {
    public int SessionNumber;
    public string Name;
    public double SecondPlayed;
    public string ScreenPath;
  }
}
