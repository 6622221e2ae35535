/*
 * Data-less flag component that marks an achievement entity as fulfilled.
 */
using Entitas;

namespace CodeBase.Gameplay.Achievements
{
  [Game] public class AchievementFulfilled : IComponent
  {
  }
}
