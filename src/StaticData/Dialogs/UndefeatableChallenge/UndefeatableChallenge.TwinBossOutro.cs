/*
 * Registers two stage dialog scenarios with a DialogRepository, each as an ordered list of dialog
 * lines passed to AddStageDialogScenario under its own DialogScenarioId. The outro scenario starts
 * with an achievement update and a progress save, then interleaves character speech, animations,
 * silences and object appearances, and ends with another progress save. The respawn scenario
 * builds condition delegates over player knowledge and choices, then chains conditional branches
 * that either append a ForceEnd line or toggle the boss spawn object.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;

namespace StaticData.Dialogs.UndefeatableChallenge
{
  public partial class UndefeatableChallenge
  {
    /// <summary>
    /// Lines are listed in playback order, so moving one changes the scene's sequence. Each of the
    /// two cut objects, "transformation_cut" and "transformation", goes through the same steps. It
    /// is activated, and an unscaled silence gives it time to play. Then its child Animator and
    /// each post-processing component are switched off, and only after that is the object
    /// deactivated permanently, so the lookups still find it. Every component lookup uses ?. before
    /// With, so if a component is missing, its setter is skipped instead of throwing. "bonePrism"
    /// is deactivated permanently only after its Disappears line and the transformation shutdown.
    /// </summary>
    static void AddChallenge2LvlTwinBossOutro(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlTwinBossOutro,
        DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.DefeatElectricTwins, 1)),

        DialogRepository.ProgressSaves,
        DialogRepository.UnscaledSilenceFor(8),

        ScenarioExtensions.Animates("mandrik", 1, false),
        ScenarioExtensions.GetsCameraFocus("cameraFocus2"),

        DialogRepository.HeroMovesTo(1, true),

        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("mandrik", "Got to say, I'm impressed!", "cheering_1", 1.1f, true, SoundType.Custom2),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Says("imp", "See?!", "unoriginal", 0.7f, true, SoundType.Default),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("mandrik", "I mean, it was... uh... <i>enlightening</i>.", "good_enough_1", 2.1f, true, SoundType.Custom2),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("mandrik", "My design is flawless!", "good_enough_3", 1.5f, true, SoundType.Custom2),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "...", "silent", 0.9f, true, SoundType.Default),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "You know what? I've had enough of this.", "enough", 1.9f, true, SoundType.Default),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "To hell with all your stupid trials!", "fixing", 2.8f, true, SoundType.Default),

        ScenarioExtensions.Appears("bonePrism", true),
        DialogRepository.ShortSilence,

        DialogRepository.ImpGrowsUp(false),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Says("mandrik", "What?! You can't just... Give it back!", "interrupts", 1.7f, true, SoundType.Fear),
        ScenarioExtensions.Animates("mandrik", 5, false),
        DialogRepository.SilenceFor(0.3f),

        ScenarioExtensions.Activates("transformation_cut"),
        DialogRepository.UnscaledSilenceFor(3),
        ScenarioExtensions.Animates("mandrik", 7, false),
        ScenarioExtensions.Executes("transformation_cut", a => a.GetComponentInChildren<Animator>()?.With(x => x.enabled = false)),
        ScenarioExtensions.Executes("transformation_cut", a => a.GetComponentInChildren<ChromaticAberrationSettings>()?.With(x => x.Enabled = false)),
        ScenarioExtensions.Executes("transformation_cut", a => a.GetComponentInChildren<RadialBlurPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.Executes("transformation_cut", a => a.GetComponentInChildren<ColorGradingPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.Executes("transformation_cut", a => a.GetComponentInChildren<BoxBlurPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.Executes("transformation_cut", a => a.GetComponentInChildren<ScreenDistortionPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.DeactivatesPermanently("transformation_cut"),

        ScenarioExtensions.Says("imp", "Stop it! You're gonna overcharge it!", "overcharge", 1.4f, true, SoundType.Default),
        ScenarioExtensions.Says("mandrik", "No YOU stop it!", "you_stop", 1.1f, true, SoundType.Fear),

        ScenarioExtensions.Animates("mandrik", 5, false),
        DialogRepository.SilenceFor(0.3f),

        ScenarioExtensions.Activates("transformation"),
        DialogRepository.UnscaledSilenceFor(5),

        ScenarioExtensions.Animates("mandrik", 7, false),
        ScenarioExtensions.Disappears("bonePrism", true),
        ScenarioExtensions.Says("imp", "Dice damn it! You could've blown us up!", "couldve_blown", 2.2f, true, SoundType.Default),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("mandrik", "You started it! It's MY Unbeatable Challenge!", "my_challenge", 2.7f, true, SoundType.Default),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Animates("mandrik", 9, true),
        ScenarioExtensions.DeactivatesPermanently("mandrik"),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Executes("transformation", a => a.GetComponentInChildren<Animator>()?.With(x => x.enabled = false)),
        ScenarioExtensions.Executes("transformation", a => a.GetComponentInChildren<ChromaticAberrationSettings>()?.With(x => x.Enabled = false)),
        ScenarioExtensions.Executes("transformation", a => a.GetComponentInChildren<RadialBlurPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.Executes("transformation", a => a.GetComponentInChildren<ColorGradingPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.Executes("transformation", a => a.GetComponentInChildren<BoxBlurPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.Executes("transformation", a => a.GetComponentInChildren<ScreenDistortionPostEffectService>()?.With(x => x.Active = false)),
        ScenarioExtensions.DeactivatesPermanently("transformation"),
        ScenarioExtensions.DeactivatesPermanently("bonePrism"),

        ScenarioExtensions.Says("imp", "Aaand he's gone. Of course.", "mocks", 1.5f, true, SoundType.Default),

        DialogRepository.ProgressSaves
      );

    /// <summary>
    /// The tuple gives the three condition delegates readable names. BossDefeated and
    /// BossNotDefeated read the same ElectricTwinsDefeated flag, one negated, so whenever both are
    /// checked against unchanged state exactly one is true. The lambdas read player choices and
    /// knowledge only when invoked, not when the tuple is built, so they see the state at the
    /// moment each branch is checked.
    /// </summary>
    static void AddChallenge2LvlTwinBossOnRespawn(DialogRepository repo)
    {
      (Func<bool> TwinsBossIntroNotSeen, Func<bool> BossDefeated, Func<bool> BossNotDefeated) condition = (
        DialogRepository.Condition(() => !DialogRepository.PlayerChoices.Contain(CodeBase.Data.Knowledge.Choice.ElectricTwinsIntroSeen)),
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.ElectricTwinsDefeated),
        DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.ElectricTwinsDefeated));


      // The branch order follows the order of the arguments. A Then branch builds its lines only
      // when its delegate is invoked. For a player whose intro choice is missing, the first branch
      // appends ForceEnd. If the twins are defeated, "bossSpawn" is deactivated permanently before
      // a ForceEnd. Otherwise the start dialog zone is deactivated permanently, BossNotDefeated
      // activates "bossSpawn", and a three-unit silence closes the list. Example: intro seen and
      // twins not yet defeated gives zone off, spawn on, then the silence.
      repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlTwinBossOnRespawn,
        ScenarioExtensions.Then(condition.TwinsBossIntroNotSeen, () => new DialogLine[] { DialogRepository.ForceEnd }),
        ScenarioExtensions.Then(condition.BossDefeated, () => new DialogLine[]
        {
          ScenarioExtensions.DeactivatesPermanently("bossSpawn"),
          DialogRepository.ForceEnd
        }),

        ScenarioExtensions.DeactivatesPermanently("twinBossStartDialogZone"),

        ScenarioExtensions.Then(condition.BossNotDefeated, () => new DialogLine[]
        {
          ScenarioExtensions.Activates("bossSpawn")
        }),

        DialogRepository.SilenceFor(3)
      );
    }
  }
}
