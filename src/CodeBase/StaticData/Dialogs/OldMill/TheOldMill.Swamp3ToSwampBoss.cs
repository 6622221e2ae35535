/*
 * Registers the Old Mill's swamp stage dialog scenarios with a DialogRepository. Each method
 * passes one scenario id and an ordered list of steps. The steps are speaker-keyed calls on a
 * string (Says, Shouts, Animates, GetsCameraFocus, DeactivatesPermanently) mixed with shared
 * repository steps for silences, blackouts, hero movement and camera restore. Two scenarios share
 * player state: the boss intro records the LeechPrinceIntroSeen choice, and the respawn scenario
 * branches on that choice and on the LeechPrinceDefeated flag. The methods are private static
 * members of the partial class TheOldMill, so they register only when that class calls them.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Quests;
using Data.Knowledge;

namespace CodeBase.StaticData.Dialogs.OldMill
{
  public partial class TheOldMill
  {
    /// <summary>
    /// Second meeting with the helmetless guard: three escalating lines, then a one-second blackout
    /// step, and right after it his permanent deactivation, so he is removed before the silence and
    /// the imp's closing remark.
    /// </summary>
    private static void AddMillTransferNoHeart2Guard(DialogRepository repo)
    {
      // Where Says or Shouts gets a third float argument it is passed explicitly; calls without
      // one, such as the first line here, fall back to whatever default those helpers define.
      repo.AddStageDialogScenario(DialogScenarioId.MillTransferNoHeart2Guard,
        ("guardWithoutHelmet").Says("WHAT? <shake a=0.15>YOU AGAIN???</shake>", "you_again"),
        DialogRepository.ShortSilence,
        ("guardWithoutHelmet").Says("<wave a=0.15>Why won't you just leave me alone?!</wave>", "leave_me_alone", 2.5f),
        DialogRepository.ShortSilence,
        ("guardWithoutHelmet").Shouts("I just can't stand this anymore!", "cant_stand", 1.7f),
        DialogRepository.ShortSilence,
        DialogRepository.BlackoutFor(1f),
        ("guardWithoutHelmet").DeactivatesPermanently(),
        DialogRepository.SilenceFor(1f),
        DialogRepository.ShortSilence,
        ("imp").Says("Was that your childhood friend I'm not acquainted with or...?", "childhood_friend", 2.5f),
        DialogRepository.ShortSilence);
    }

    /// <summary>
    /// Swamp 3 arrival: three short imp lines separated by ShortSilence, with no movement release
    /// or other actions.
    /// </summary>
    private static void AddMillSwamp3Intro(DialogRepository repo)
    {
      // The voice keys "end_1" and "end_2" are reused by the Swamp3Different scenario, so these
      // keys are not unique across scenarios.
      repo.AddStageDialogScenario(DialogScenarioId.MillSwamp3Intro,
        ("imp").Says("Again?!", "end_1", 1.1f),
        DialogRepository.ShortSilence,
        ("imp").Says("There is an end to these swamps, right?", "end_2", 1.9f),
        DialogRepository.ShortSilence,
        ("imp").Says("Right?", "end_3", 1.2f));
    }

    /// <summary>
    /// ReleaseHeroMovement sits between the first and second imp lines, so the closing line comes
    /// only after the release step.
    /// </summary>
    private static void AddMillSwamp3Different(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.MillSwamp3Different,
        ("imp").Says("Hm, something's changed, no?", "end_1", 1.9f),
        DialogRepository.ShortSilence,
        DialogRepository.ReleaseHeroMovement,
        ("imp").Says("It feels more... recent?", "end_2", 1.2f));
    }

    /// <summary>
    /// A single imp line with no silence before or after it, the shortest scenario here.
    /// </summary>
    private static void AddMillSwamp3BHCouncelor(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.MillSwamp3BHCouncelor,
        ("imp").Says("Brotherhood, <i>here</i>? I thought that guy before was a part of exhibition!", "1_bh_inside_mill", 1.9f));
    }

    /// <summary>
    /// Ghost girl exposition: the imp line, then five of her lines each followed by a half-second
    /// silence, a longer 1.5 s pause, animation index 2, a one-second unscaled wait, and finally a
    /// lambda that enables her SelfDeactivate component.
    /// </summary>
    private static void AddMillSwampForest2Girl(DialogRepository repo)
    {
      // The final Executes step reads GetComponent's result directly, so the speaker object must
      // carry a SelfDeactivate component. She is retired through that component, not through
      // DeactivatesPermanently.
      repo.AddStageDialogScenario(DialogScenarioId.MillSwampForest2Girl,
        ("imp").Says("Oh. It's... her again?..", "else", 1.6f),
        DialogRepository.SilenceFor(.5f),
        ("alyonushka").Says("<wiggle a=0.15>*...The Guest...*</wiggle>", "exposition_1", 1.2f),
        DialogRepository.SilenceFor(.5f),
        ("alyonushka").Says("<wiggle a=0.15>*his eyes were so... <shake a=0.15>inviting</shake>...*</wiggle>", "exposition_2", 1.9f),
        DialogRepository.SilenceFor(.5f),
        ("alyonushka").Says("<wiggle a=0.15>*He...*</wiggle>", "exposition_3", 1.1f),
        DialogRepository.SilenceFor(.5f),
        ("alyonushka").Says("<wiggle a=0.15>*...was nice to me...*</wiggle>", "exposition_4", 1.4f),
        DialogRepository.SilenceFor(.5f),
        ("alyonushka").Says("<fade d=0.6>*I welcomed him.*</fade>", "exposition_5", 1.5f),
        DialogRepository.SilenceFor(1.5f),
        ("alyonushka").Animates(2),
        DialogRepository.UnscaledSilenceFor(1f),
        ("alyonushka").Executes(x => x.GetComponent<global::View.Components.SelfDeactivate>().enabled = true));
    }

    /// <summary>
    /// Same structure as the girl's scenario, but the camera first focuses on the speaker, the gaps
    /// are one second instead of half a second, and the unscaled wait before SelfDeactivate is
    /// enabled is two seconds.
    /// </summary>
    private static void AddMillSwampForest2Guy(DialogRepository repo)
    {
      // The same SelfDeactivate precondition applies to the speaker object at the end. The voice
      // key "exposition_4_2" sits between "exposition_4" and "exposition_5" to keep the sequence
      // ordered.
      repo.AddStageDialogScenario(DialogScenarioId.MillSwampForest2Guy,
        ("imp").Says("I guess the story didn't end well for this guy either...", "micah_not_good", 1.9f),
        DialogRepository.ShortSilence,
        ("ivanushka").GetsCameraFocus(),
        DialogRepository.SilenceFor(1f),
        ("ivanushka").Says("<wiggle a=0.15>*The Guest... He was eating...*</wiggle>", "exposition_2", 1.2f),
        DialogRepository.SilenceFor(1f),
        ("ivanushka").Says("<wiggle a=0.15>*and <shake a=0.15>e a t i n g</shake>...*</wiggle>", "exposition_3", 1.2f),
        DialogRepository.SilenceFor(1f),
        ("ivanushka").Says("<wiggle a=0.15>*I kept bringing more... and more...*</wiggle>", "exposition_4", 1.5f),
        DialogRepository.SilenceFor(1f),
        ("ivanushka").Says("<shake a=0.15>*He ate...*</shake>", "exposition_4_2", 1.5f),
        DialogRepository.SilenceFor(1f),
        ("ivanushka").Says("<shake a=0.15>*I told her to run!..*</shake>", "exposition_5", 1.8f),
        DialogRepository.SilenceFor(1.5f),
        ("ivanushka").Animates(2),
        DialogRepository.UnscaledSilenceFor(2f),
        ("ivanushka").Executes(x => x.GetComponent<global::View.Components.SelfDeactivate>().enabled = true));
    }

    /// <summary>
    /// Third guard meeting follows the second meeting's pattern: his lines, a one-second blackout,
    /// permanent deactivation, then a one-second silence plus ShortSilence before the imp's line.
    /// </summary>
    private static void AddMillTransferNoHeart3Guard(DialogRepository repo)
    {
      // The first two Says calls have no float argument, so their timing comes from Says' default.
      repo.AddStageDialogScenario(DialogScenarioId.MillTransferNoHeart3Guard,
        ("imp").Says("Well, hello again... I guess.", "hello"),
        DialogRepository.ShortSilence,
        ("guardWithoutHelmet").Says("HALT! Who's there?", "freeze"),
        DialogRepository.ShortSilence,
        ("guardWithoutHelmet").Says("By... Ggh.. In the name of Ig..", "in_the_name", 2f),
        DialogRepository.ShortSilence,
        ("guardWithoutHelmet").Says("The Igneous Sigil Brotherhood I order you to lower your weapon and...!", "surrender", 3.5f),
        DialogRepository.ShortSilence,
        ("guardWithoutHelmet").Says("You're just another abomination of this place! <shake a=0.15>GET AWAY FROM ME!!!</shake>", "another_abomination", 3.5f),
        DialogRepository.ShortSilence,
        DialogRepository.BlackoutFor(1f),
        ("guardWithoutHelmet").DeactivatesPermanently(),
        DialogRepository.SilenceFor(1f),
        DialogRepository.ShortSilence,
        ("imp").Says("That wasn't really helpful.", "doesnt_help", 2f),
        DialogRepository.ShortSilence);
    }

    /// <summary>
    /// Swamp 4 arrival: as in Swamp 3's variant, ReleaseHeroMovement is placed before the last imp
    /// line, so the hero can move while it plays.
    /// </summary>
    private static void AddMillSwamp4Intro(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.MillSwamp4Intro,
        ("imp").Says("*sniffs*", "sniffs", 1.1f),
        DialogRepository.ShortSilence,
        ("imp").Says("Something's burning.", "foreshadowing", 1.3f),
        DialogRepository.ShortSilence,
        ("imp").Says("Anyways, I'm not even surprised at this point it's more swamps.", "more_swamps_1", 1.9f),
        DialogRepository.ShortSilence,
        DialogRepository.ReleaseHeroMovement,
        ("imp").Says("But it does certainly look more... surreal.", "more_swamps_2", 1.9f));
    }

    /// <summary>
    /// Two imp lines of foreshadowing, ending on a ShortSilence.
    /// </summary>
    private static void AddMillSwamp4ImpSuspense(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.MillSwamp4ImpSuspense,
        ("imp").Says("You know... All those blood suckers and overall morbid ambiance...", "1_morbid_ambiance"),
        DialogRepository.ShortSilence,
        ("imp").Says("It doesn't bode well.", "2_suspense", 1f),
        DialogRepository.ShortSilence);
    }

    /// <summary>
    /// Boss intro: the hero first moves to point 1, then the exchange plays. After that the
    /// LeechPrinceIntroSeen choice is added to the OldMill choices, the leech prince turns hostile,
    /// and progress is saved without position. Because the choice is added before the save step,
    /// MillSwampBossFightOnRespawn can read it.
    /// </summary>
    private static void AddMillSwampBossIntro(DialogRepository repo)
    {
      // HeroMovesTo(1) comes before any dialog, so the lines play after the hero is repositioned.
      repo.AddStageDialogScenario(DialogScenarioId.MillSwampBossIntro,
        DialogRepository.HeroMovesTo(1),
        DialogRepository.ShortSilence,
        ("imp").Says("Hey there, pretty face. You still here, huh?", "huh", 1.7f),
        DialogRepository.ShortSilence,
        ("leechPrince").Says("I will devour you as well, pleb!", "threat_1", 2.1f),
        DialogRepository.ShortSilence,
        ("leechPrince").Says("<wiggle a=0.15 f=0.7>H U N G R Y...</wiggle>", "threat_2", 1.5f),
        DialogRepository.ShortSilence,
        DialogRepository.Knowledge(x => x.Choices.OldMill.AddUnique(Choice.LeechPrinceIntroSeen)),
        ("leechPrince").BecomesHostile(),
        DialogRepository.ProgressSavesWithoutPosition);
    }

    /// <summary>
    /// Boss exposition between the prince and the miller. Nearly every speaker change is preceded
    /// by GetsCameraFocus on the new speaker. Both play animation index 2, and after a two-second
    /// silence the camera is restored. The quest UnclesTask is then set to DefeatLeechPrince, and
    /// only after that are both characters permanently deactivated.
    /// </summary>
    private static void AddMillSwampBossExpo(DialogRepository repo)
    {
      // Voice keys like "freedom_1", "cost_1" and "cost_2" appear for both prince and miller, so a
      // key alone does not identify a line; it is always paired with its speaker.
      repo.AddStageDialogScenario(DialogScenarioId.MillSwampBossExpo,
        ("imp").Says("Looks like we've found our well-mannered guest, huh?", "huh", 2.8f),
        DialogRepository.ShortSilence,
        ("prince").GetsCameraFocus(),
        ("prince").Says("Just look at what you've become!", "look_at_you_1", 2.8f),
        DialogRepository.ShortSilence,
        ("prince").Says("My powers, my Blood magic, all rival... nay, dwarf yours!", "look_at_you_2", 2.8f),
        DialogRepository.ShortSilence,
        ("prince").Says("My <i>new</i> friends aren't withholding knowledge from me!", "look_at_you_3", 3f),
        DialogRepository.ShortSilence,
        ("miller").GetsCameraFocus(),
        DialogRepository.HeroMovesTo(1, false),
        ("miller").Says("And freedom?..", "freedom_1", 1.2f),
        DialogRepository.ShortSilence,
        ("prince").GetsCameraFocus(),
        ("prince").Says("...Freedom? Of all people YOU are talking about freedom?!", "freedom_1", 2.8f),
        DialogRepository.ShortSilence,
        ("prince").Says("You, who has all the Mill's might at his disposal, yet remains a slave?", "freedom_2", 3.7f),
        DialogRepository.ShortSilence,
        ("prince").Says("Servant, bring more food!", "more_food", 1.8f),
        DialogRepository.ShortSilence,
        ("miller").GetsCameraFocus(),
        ("miller").Says("You know I desire nothing more than it!", "freedom_2", 1.9f),
        DialogRepository.ShortSilence,
        ("miller").Says("But not at that cost!", "cost_1", 1.2f),
        DialogRepository.ShortSilence,
        ("prince").GetsCameraFocus(),
        ("prince").Says("Who counts your servants?", "cost_1", 1.4f),
        DialogRepository.ShortSilence,
        ("miller").GetsCameraFocus(),
        ("miller").Says("Stop calling them that. You are my pupil as well.", "cost_2", 2.5f),
        DialogRepository.ShortSilence,
        ("prince").GetsCameraFocus(),
        ("prince").Says("I <shake a=0.1>was</shake> your pupil!", "cost_2", 2.8f),
        DialogRepository.ShortSilence,
        ("prince").Says("And unlike them, I had enough brains to leave!", "cost_3", 2.8f),
        DialogRepository.ShortSilence,
        ("prince").Says("And certainly I'm not like your <shakeall a=0.15>Golden Boy</shakeall>!!!", "cost_3.5", 2.5f),
        DialogRepository.ShortSilence,
        ("miller").GetsCameraFocus(),
        ("miller").Says("And still ended up a servant to your 'friends'.", "cost_3", 1.2f),
        DialogRepository.ShortSilence,
        ("prince").GetsCameraFocus(),
        ("prince").Says("<shake a=0.1>ENOUGH!</shake> I won't abide such insolence anymore!", "cost_4", 2.8f),
        DialogRepository.SilenceFor(0.25f),
        ("prince").Says("Witness my power and rot in shackles!", "cost_5", 2.8f),
        DialogRepository.ShortSilence,
        ("prince").Animates(2),
        DialogRepository.ShortSilence,
        ("miller").Animates(2),
        DialogRepository.SilenceFor(2f),
        DialogRepository.RestoreCamera,
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatLeechPrince),
        ("prince").DeactivatesPermanently(),
        ("miller").DeactivatesPermanently());
    }

    /// <summary>
    /// Decides what happens at the boss area on respawn from the saved choice and the defeat flag.
    /// </summary>
    private static void AddMillSwampBossFightOnRespawn(DialogRepository repo)
    {
      // Each Condition receives a lambda, so the player's knowledge and choices are read when the
      // condition is evaluated, not when the scenario is registered.
      var conditions = new
      {
        BossDefeated = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.LeechPrinceDefeated),
        BossNotDefeated = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.LeechPrinceDefeated),
        LeechprinceIntroNotSeen = DialogRepository.Condition(() => !DialogRepository.PlayerChoices.Contain(Choice.LeechPrinceIntroSeen))
      };

      // Steps are listed in order. If the intro was never seen, the only conditional step is
      // ForceEnd. If the boss is defeated, bossSpawn is deactivated and ForceEnd follows.
      // Otherwise the start dialog zone is deactivated and bossSpawn is activated. Example: intro
      // seen and boss not defeated, so the first two conditions are false and the zone
      // deactivation and bossSpawn activation are the steps that apply.
      repo.AddStageDialogScenario(DialogScenarioId.MillSwampBossFightOnRespawn,
        conditions.LeechprinceIntroNotSeen.Then(() =>
          new[] { DialogRepository.ForceEnd }),
        conditions.BossDefeated.Then(() => new[]
        {
          ("bossSpawn").DeactivatesPermanently(),
          DialogRepository.ForceEnd
        }),
        ("leechStartDialogZone").DeactivatesPermanently(),
        conditions.BossNotDefeated.Then(() => new[]
        {
          ("bossSpawn").Activates(),
        }));
    }
  }
}
