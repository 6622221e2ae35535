/*
 * Ranks monsters into four tiers, numbered explicitly from one.
 */
namespace Mechanics
{
  public enum MonsterPower
  {
    Common = 1,
    Rare = 2,
    Boss = 3,
    Minion = 4,
  }
}
