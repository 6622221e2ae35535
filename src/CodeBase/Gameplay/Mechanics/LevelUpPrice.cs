/*
 * Gives the gold cost of a level from one of two cubic curves, switching above level 8, with
 * results truncated to int: level 1 costs 350, level 8 costs 732 and level 9 costs 933.
 */
namespace CodeBase.Gameplay.Mechanics
{
  public class LevelUpPrice
  {
    public int Price(int level)
    {
      if (level > 8)
        return After8(level);
      return Before8Lvl(level);
    }

    private int Before8Lvl(int level) => 
      (int) (0.0003 * level * level * level + 0.5 * level * level + 50 * level + 300);

    private int After8(int level) => 
      (int) (0.03 * level * level * level + 2 * level * level + 150 * level - 600);
  }
}
