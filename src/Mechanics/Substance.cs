/*
 * Material kinds; Unknown is zero, so it is the default value.
 */
namespace Mechanics
{
  public enum Substance
  {
    Unknown,
    Organic,
    Metal,
    Wood,
    Bones,
    Pottery,
    ToughPottery
  }
}
