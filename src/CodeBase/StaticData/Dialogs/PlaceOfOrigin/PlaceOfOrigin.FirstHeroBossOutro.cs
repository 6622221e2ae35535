/*
 * Registers two stage dialog scenarios for the first hero boss fight with the dialog repository,
 * each built as an ordered list of steps. The respawn scenario uses the player's knowledge and
 * choices to decide whether the boss spawn point is enabled. The outro scenario updates an
 * achievement, waits, and then plays one of two ending cinematics.
 */
using Assets.CodeBase.StaticData.Dialogs;
using System;
using Assets.CodeBase.Model;
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Data.Knowledge;
using CodeBase.StaticData.Dialogs.PlaceOfOrigin;
using Gameplay.Dialogs.StageDialogs;
using CodeBase.View.UI.Cinematics;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.Entitas.CreateEntity;
using static Assets.CodeBase.StaticData.EntityIds.AchievementTypeId;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using static CodeBase.View.UI.Cinematics.CinematicId;

namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
  public partial class PlaceOfOrigin
  {
    private static void AddFirstHeroBossFightOnRespawn(Assets.CodeBase.StaticData.Repositories.DialogRepository repo)
    {
      // Each condition wraps a lambda, so player state is read when the condition is checked
      // rather than when the scenario is registered.
      var condition = new
      {
        BossDefeated = Condition(() => Player.Knowledge.Dialogs.PlaceOfOrigin.FirstHeroDefeated),
        BossNotDefeated = Condition(() => !Player.Knowledge.Dialogs.PlaceOfOrigin.FirstHeroDefeated),
        FirstHeroIntroNotSeen = Condition(() => !PlayerChoices.Contain(Choice.FirstHeroIntroSeen))
      };

      // If the intro was never seen, the scenario ends at once. If the boss is already defeated,
      // "bossSpawn" is shut off permanently before ending. Otherwise the start dialog zone is shut
      // off permanently and "bossSpawn" is activated.
      repo.AddStageDialogScenario(FirstHeroBossFightOnRespawn,
        condition.FirstHeroIntroNotSeen.Then(() => new[] { ForceEnd }),
        condition.BossDefeated.Then(() => new[] { ScenarioExtensions.DeactivatesPermanently("bossSpawn"), ForceEnd }),
        ScenarioExtensions.DeactivatesPermanently("firstHeroStartDialogZone"),
        condition.BossNotDefeated.Then(() => new[] { ScenarioExtensions.Activates("bossSpawn") }));
    }

    private static void AddFirstHeroBossOutro(Assets.CodeBase.StaticData.Repositories.DialogRepository repo)
    {
      var condition = new
      {
        BadEnding = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.SoldFriendsToGreed))
      };

      repo.AddStageDialogScenario(FirstHeroBossOutro,
        Execute(_ => AsAchievementUpdate(DefeatFirstHero)),
        UnscaledSilenceFor(6),

        condition.BadEnding.Then(() => new[] { Cinematic(TheBadEnding) })
          .Else(() => new[] { Cinematic(TheGoodEnding) })
      );
    }
  }
}
