/*
 * Component that holds the achievement type an entity refers to.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Entitas;

namespace CodeBase.Gameplay.Achievements
{
  [Game] public class AchievementType : IComponent
  {
    public AchievementTypeId Value;
  }
}
