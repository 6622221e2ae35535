/*
 * Reports each entity that has an achievement type and the fulfilled flag to the platform
 * providers, and logs a localized unlock message built from the achievement's name. The entities
 * flagged by MarkFulfilledAchievementSystem are requests that the cleanup system destroys later,
 * so each fulfillment is reported in the cycle in which it was marked.
 */
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Infrastructure.Systems;
using Entitas;
using StaticData.Repositories;
using UnityEngine;
using View.SceneText;

namespace CodeBase.Gameplay.Achievements.Systems
{
  public class ShowFulfilledAchievementSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly AchievementsProvider _achievementsProvider;
    private readonly global::StaticData.Repositories.AchievementsRepository _achievementsRepository;
    private readonly IGroup<GameEntity> _fulfilledAchievements;
    private readonly ISoundService _sounds;
    private readonly SceneTextMaker _sceneTextMaker;

    public ShowFulfilledAchievementSystem(
      GameContext game,
      AchievementsRepository achievementsRepository,
      SceneTextMaker sceneTextMaker,
      ISoundService sounds,
      AchievementsProvider achievementsProvider)
    {
      _fulfilledAchievements = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.AchievementType, GameMatcher.AchievementFulfilled));
      _achievementsRepository = achievementsRepository;
      _sceneTextMaker = sceneTextMaker;
      _sounds = sounds;
      _achievementsProvider = achievementsProvider;
    }

    public override void Execute()
    {
      foreach (GameEntity fulfilledAchievement in _fulfilledAchievements.GetEntities(Buffer))
      {
        global::CodeBase.Gameplay.Mechanics.Achievement achievement =
          _achievementsRepository[fulfilledAchievement.AchievementType];

        // string.Format puts the achievement name into placeholder {0} of the localized template;
        // if the template has no placeholder, the text comes out unchanged.
        string notification = string.Format("SceneMessag/AchievementUnlocked".LocalizeOrWarnAndUseTerm(), achievement.Name);
        // Passes the component's Value, the same type id used for the repository lookup above.
        _achievementsProvider.Complete(fulfilledAchievement.achievementType.Value);
        Debug.Log(notification);
      }
    }
  }
}
