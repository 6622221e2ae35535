/*
 * Builds the achievement systems in run order: apply request values to progress, mark achievements
 * that reach their targets, report the fulfilled ones, then destroy the requests. The repository
 * and the lazily resolved text maker go to the factory.
 */
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Achievements.Systems;
using Infrastructure.Injection;
using Infrastructure.Injection.Systems;
using View.SceneText;

namespace CodeBase.Gameplay.Achievements
{
  public class AchievementsFeature : Feature
  {
    public AchievementsFeature(ISystemFactory systems, LazyResolve<SceneTextMaker> text)
    {
      Add(systems.Create<UpdateAchievementSystem>());
      Add(systems.Create<MarkFulfilledAchievementSystem>(Repo.Achievements));
      Add(systems.Create<ShowFulfilledAchievementSystem>(Repo.Achievements, text.Value));
      Add(systems.Create<CleanupAchievementRequestsSystem>());
    }
  }
}
