/*
 * Component holding the integer amount to add to an achievement's progress.
 */
using Entitas;

namespace CodeBase.Gameplay.Achievements
{
  [Game] public class AchievementValueToAdd : IComponent
  {
    public int Value;
  }
}
