/*
 * Registers three stage dialog scenarios for the second level of the undefeatable challenge, each
 * under a `DialogScenarioId` constant. Each scenario is one `AddStageDialogScenario` call whose
 * arguments are an ordered list of steps built from `ScenarioExtensions` and `DialogRepository`
 * helpers: speech, pauses, animations, object activation and component calls. Player choices are
 * built with `SaysOneOf` and `ToPlayerLine`, and each option carries a factory that returns its
 * own branch of lines. The third scenario also switches post-processing effects off, records a
 * knowledge choice and saves progress.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Data.Knowledge;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using View.Controllers.Enemies.UndefeatableChallenge;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using Choice = CodeBase.Data.Knowledge.Choice;

namespace StaticData.Dialogs.UndefeatableChallenge
{
  public partial class UndefeatableChallenge
  {
    /// <summary>
    /// The scenario for the middle of the traps ends with `mandrik` leaving: after his shouted
    /// line, the teleport-out animation step comes first and the permanent deactivation of
    /// `mandrik` comes after it.
    /// </summary>
    private static void AddChallenge2LvlMidTraps(DialogRepository repo)
    {
      // Each `ShortSilence` separates two speech steps. When adding a line, put a silence next to
      // it so its spacing matches the lines around it.
      repo.AddStageDialogScenario(Challenge2LvlMidTraps,
      ScenarioExtensions.Says("mandrik", "How... How in the bloody hell did you do that?!", "wtf", 2.9f, sound: SoundType.Fear),
                DialogRepository.ShortSilence,
      ScenarioExtensions.Says("imp", "Fuck you, that's how.", "f_u", 2.2f, sound: SoundType.Default),
              DialogRepository.ShortSilence,
      ScenarioExtensions.Shouts("mandrik", "UNACCEPTABLE!", "unacceptable", 1.5f, sound: SoundType.Fear),
              DialogRepository.ShortSilence,
      ScenarioExtensions.Animates("mandrik", (int)Animations.MandrikAnims.TeleportOut, true),
      ScenarioExtensions.DeactivatesPermanently("mandrik"));
    }

    /// <summary>
    /// Holds two player choices with shared lines between them. Each `ToPlayerLine` gets the option
    /// text, a key and a lambda that builds the lines for that branch. After either branch, the
    /// scenario continues with the speaker lines that follow the choice.
    /// </summary>
    private static void AddChallenge2LvlPreparations(DialogRepository repo)
    {
      // Only the two options of the first choice start with `ReleaseHeroMovement`. The second
      // choice's branches and the closing `ImpSquints(false)` and imp remark are shared by both
      // paths. The key `reject` is used for an option in both choices and again as a line key
      // inside the first choice's reject branch. All of the `mandrikSpeaker` lines wrap their text
      // in the same `<wiggle a=0.1 f=8>` tag, so a new line for that speaker should use it too.
      repo.AddStageDialogScenario(Challenge2LvlPreparations,
      ScenarioExtensions.SaysOneOf("player",
                    ScenarioExtensions.ToPlayerLine("Weren't you supposed to help me get rid of the traps?",
                                  "accept",
                                  () => new DialogLine[]
                                  {
                  DialogRepository.ReleaseHeroMovement,
                  DialogRepository.ShortSilence,
                  ScenarioExtensions.Says("imp", "Well...", "accept_what", 1.2f, sound: SoundType.Default),
                  DialogRepository.ShortSilence,
                  ScenarioExtensions.Says("imp", "Yes, but you finally had at least <i>some</i> challenge, hadn't you?", "accept_true_trial", 2.7f, sound: SoundType.Default),
                                  }),
                      ScenarioExtensions.ToPlayerLine("You're making it even worse.",
                                  "reject",
                                  () => new DialogLine[]
                                  {
                  DialogRepository.ReleaseHeroMovement,
                  DialogRepository.ShortSilence,
                  ScenarioExtensions.Says("imp", "Pfft, even you can't spoil my mood now.", "reject", 1.2f, sound: SoundType.Default)
                                  })),
      ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>*pshh* Listen! Listen-listen-listen!</wiggle>", "crazed_talk_1", 1.9f, sound: SoundType.Default),
              DialogRepository.ShortSilence,
      ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>I'm willing to close my eyes at your.. little protest demarche over there.</wiggle>", "crazed_talk_2", 2.1f, sound: SoundType.Default),
              DialogRepository.ShortSilence,
      ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>But only if you participate in a little...</wiggle>", "crazed_talk_3", 1.8f, sound: SoundType.Default),
              DialogRepository.ShortSilence,
      ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>activity I've carefully put together!</wiggle>", "crazed_talk_4", 2.1f, sound: SoundType.Default),
              DialogRepository.ShortSilence,

      ScenarioExtensions.SaysOneOf("player",
                    ScenarioExtensions.ToPlayerLine("...",
                                  "silent",
                                  () => new DialogLine[]
                                  {
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>That's a good boy!</wiggle>", "silent_1", 1.5f, sound: SoundType.Default),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "...", "silent_2", 1.2f, sound: SoundType.Default),
                    ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>Now, go. Into. Next. Room.</wiggle>", "silent_3", 2.1f, sound: SoundType.Default),
                    DialogRepository.ShortSilence,
                                  }),
                      ScenarioExtensions.ToPlayerLine("Fuck you.",
                                  "reject",
                                  () => new DialogLine[]
                                  {
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>Oh, come on now, don't be like that.</wiggle>",
                                                "reject_1", 1.5f, sound: SoundType.Custom1),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>Your friend clearly wants to have some fun, doesn't he?</wiggle>",
                                                "reject_2", 1.1f, sound: SoundType.Custom2),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "...", "reject_3", 1.2f, sound: SoundType.Default),
                    ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>Now, go. Into. Next. Room.</wiggle>", "reject_4", 2.1f, sound: SoundType.Custom3),
                    DialogRepository.ShortSilence,
                                  })),
      DialogRepository.ImpSquints(false),
      ScenarioExtensions.Says("imp", "It's clearly a pit-stop before a battle.", "preparation_room", 1.9f, sound: SoundType.Default));
    }

    /// <summary>
    /// Builds the twin boss introduction. `mandrik` stands idle and the hero is moved. After the
    /// dialog, a bone prism appears and a "transformation" object is activated. The weak twins fade
    /// out and are removed, and the electric twins are activated and fade in. The transformation's
    /// effects are then switched off, the temporary objects are removed and the electric twins are
    /// made hostile. `WatchHero` on `mandrik` is deactivated at the start and activated again near
    /// the end, so steps added in between run while that component is off.
    /// </summary>
    private static void AddChallenge2LvlTwinBossIntro(DialogRepository repo)
    {
      // The hero is moved twice, first with `Append.End` and later with `Append.After` and `true`,
      // each cast to `int` for `HeroMovesTo`. The `Turns` steps use `FromPlayer` after the drink
      // animation and `ToPlayer` before the "perfectly functional" line, so `mandrik` turns back
      // before speaking. From the transformation onward the pauses use the unscaled silence
      // helpers, except for the final `ShortSilence`. The weak twins fade to 0 over .5, then wait
      // .5 before `DeactivatesPermanently`, so the fade has that much time before the object is
      // removed. The electric twins are activated before their `Fade(1f, .5f)` call, so
      // `GetComponent<TweenAlphaFade>()` is called on an active object. The knowledge update is
      // listed before `BecomesHostile` and `ProgressSavesWithoutPosition`, which come last.
      repo.AddStageDialogScenario(Challenge2LvlTwinBossIntro,
                ScenarioExtensions.Animates("mandrik", (int)Animations.MandrikAnims.Idle, false),
                DialogRepository.HeroMovesTo((int)Append.End),
                ScenarioExtensions.DeactivatesComponent<WatchHero>("mandrik"),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "You have demonstrated considerable mental and physical acuity!", "scary_1", 2.1f, sound: SoundType.Custom1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "So I would like to know more about the psychological effect...", "scary_2", 2.1f, sound: SoundType.Custom1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "of the most common mortals' fear has on you and how it may be exploited.", "scary_3", 2.1f, sound: SoundType.Custom1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "Witness and tremble in fear!", "tremble", 1.8f, false, sound: SoundType.Default),
                ScenarioExtensions.Animates("mandrik", (int)Animations.MandrikAnims.BowForth, true),
                ScenarioExtensions.Animates("mandrik", (int)Animations.MandrikAnims.TeleportIn, false),
                DialogRepository.SilenceFor(1f),
                ScenarioExtensions.Shouts("mandrik", "The Double Lighting Trial!", "name_of_trial", 1.5f, sound: SoundType.Default),
                ScenarioExtensions.Animates("soffits", (int)Animations.SofAnims.InstantShakeLittle, false),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "<fade>*Does he mean the famous Electric Twins..?*</fade>", "electric_twins", 1.6f, sound: SoundType.Default),
                DialogRepository.ShortSilence,
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "...", "silence", 1.4f, false, sound: SoundType.Default),

                ScenarioExtensions.Animates("mandrik", (int)Animations.MandrikAnims.Drink2_0_1, true),
                ScenarioExtensions.Animates("mandrik", (int)Animations.MandrikAnims.Idle, false),
                ScenarioExtensions.Turns("mandrik", DialogRepository.FromPlayer),
                ScenarioExtensions.Says("mandrik", "...", "silence", 1f, sound: SoundType.Default),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Your... uhm... Trial looks out of charge.", "sarcasm_1", 1.4f, sound: SoundType.Default),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Turns("mandrik", DialogRepository.ToPlayer),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "Erm... I swear they were perfectly functional!", "r_u_humbled", 1.8f, sound: SoundType.Anger),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "I've checked like a week ago!", "r_u_humbled_2", 1.5f, sound: SoundType.Default),
                ScenarioExtensions.Says("imp", "Oh, sweet mother of Dice!", "come_on", 1.9f, sound: SoundType.Default),
                DialogRepository.ShortSilence,
                DialogRepository.HeroMovesTo((int)Append.After, true),
                DialogRepository.ShortSilence,
                DialogRepository.ImpGrowsUp(false),
                ScenarioExtensions.Shouts("imp", "Watch and learn!", "lo_n_behold", 2.5f, false, sound: SoundType.Default),
                DialogRepository.SilenceFor(.3f),
                ScenarioExtensions.Appears("bonePrism", true),
                DialogRepository.UnskippableSilenceFor(1f),
                ScenarioExtensions.TurnsTo("mandrik", "bonePrism"),

                ScenarioExtensions.Activates("transformation"),
                DialogRepository.UnscaledSilenceFor(.5f),
                ScenarioExtensions.Executes("weakTwins", x => x.GetComponent<TweenAlphaFade>().Fade(0f, .5f)),
                DialogRepository.UnscaledSilenceFor(.5f),
                ScenarioExtensions.DeactivatesPermanently("weakTwins"),

                ScenarioExtensions.Activates("electricTwins"),
                ScenarioExtensions.Executes("electricTwins", x => x.GetComponent<TweenAlphaFade>().Fade(1f, .5f)),
                DialogRepository.UnscaledSilenceFor(.5f),
                DialogRepository.UnscaledSilenceFor(2),
                ScenarioExtensions.TurnsTo("mandrik", "electricTwins"),
                ScenarioExtensions.Disappears("bonePrism", true),

                DialogRepository.UnscaledSilenceFor(2),
                ScenarioExtensions.Says("mandrik", "Wow! They weren't as powerful by design", "wow", 1.9f, sound: SoundType.Default),
                DialogRepository.UnscaledShortSilence,

                ScenarioExtensions.Executes("transformation", x =>
                {
                  // These lookups run before `DeactivatesPermanently("transformation")`. Without
                  // `includeInactive`, `GetComponentInChildren` finds components only on active
                  // objects. If no `Animator` exists under the object, it returns null.
                  Animator face = x.GetComponentInChildren<Animator>();
                  // With a null result the `?.` skips the call, so the step does nothing.
                  // Otherwise the lambda passed to `With` sets `enabled` to false.
                  face?.With(animator => animator.enabled = false);
                }),
                ScenarioExtensions.Executes("transformation", x =>
                {
                  // Each effect gets its own `Executes` step, so one effect that is missing from
                  // the hierarchy affects only its own step.
                  ChromaticAberrationSettings chrome = x.GetComponentInChildren<ChromaticAberrationSettings>();
                  // When found, the lambda sets `ChromaticAberrationSettings.Enabled` to false.
                  chrome?.With(settings => settings.Enabled = false);
                }),
                ScenarioExtensions.Executes("transformation", x =>
                {
                  // The local name `chrome` is reused in this and the following steps, though each
                  // step looks up a different effect type.
                  RadialBlurPostEffectService chrome = x.GetComponentInChildren<RadialBlurPostEffectService>();
                  // For this service the switch is the `Active` property, not `Enabled`.
                  chrome?.With(effect => effect.Active = false);
                }),
                ScenarioExtensions.Executes("transformation", x =>
                {
                  // Same lookup and null skip as the steps above, this time for the color grading
                  // service.
                  ColorGradingPostEffectService chrome = x.GetComponentInChildren<ColorGradingPostEffectService>();
                  // The lambda sets `Active` to false on the found color grading service.
                  chrome?.With(effect => effect.Active = false);
                }),
                ScenarioExtensions.Executes("transformation", x =>
                {
                  // The box blur is looked up separately from the radial blur switched off two
                  // steps earlier.
                  BoxBlurPostEffectService chrome = x.GetComponentInChildren<BoxBlurPostEffectService>();
                  // The lambda sets `Active` to false on the found box blur service.
                  chrome?.With(effect => effect.Active = false);
                }),
                ScenarioExtensions.Executes("transformation", x =>
                {
                  // Screen distortion is the last effect switched off before the transformation
                  // object is permanently deactivated.
                  ScreenDistortionPostEffectService chrome = x.GetComponentInChildren<ScreenDistortionPostEffectService>();
                  // After this step, all six effect types looked up under the transformation
                  // object have had `enabled`, `Enabled` or `Active` set to false where they were
                  // found.
                  chrome?.With(effect => effect.Active = false);
                }),

                ScenarioExtensions.DeactivatesPermanently("transformation"),
                ScenarioExtensions.DeactivatesPermanently("soffits"),
                ScenarioExtensions.DeactivatesPermanently("bonePrism"),
                ScenarioExtensions.ActivatesComponent<WatchHero>("mandrik"),
                DialogRepository.ShortSilence,
                DialogRepository.Knowledge(x =>
                    x.Choices.Challenge.AddUnique(Choice.ElectricTwinsIntroSeen)),
                ScenarioExtensions.BecomesHostile("electricTwins", true),
                DialogRepository.ProgressSavesWithoutPosition);
    }
  }
}
