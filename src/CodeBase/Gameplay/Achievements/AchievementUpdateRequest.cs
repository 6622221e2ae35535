/*
 * Data-less marker for a pending update; the cleanup system destroys every entity carrying it.
 */
using Entitas;

namespace CodeBase.Gameplay.Achievements
{
  [Game] public class AchievementUpdateRequest : IComponent
  {
  }
}
