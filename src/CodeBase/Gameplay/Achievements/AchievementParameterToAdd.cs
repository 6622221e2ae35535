/*
 * Component carrying a string parameter for an achievement update request.
 */
using Entitas;

namespace CodeBase.Gameplay.Achievements
{
  [Game] public class AchievementParameterToAdd : IComponent
  {
    public string Value;
  }
}
