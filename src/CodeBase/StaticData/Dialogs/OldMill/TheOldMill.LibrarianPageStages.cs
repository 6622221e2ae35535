/*
 * Builds the librarians' conversation for the old mill as three stages, one per library page the
 * player can hand over. Every stage has the same shape. First come opening lines, picked by a
 * first-time check through Then/Else. Then comes one player choice through SaysOneOf: leave, hand
 * over the page (only while the player holds it), or ask about the ritual (only when both ritual
 * conditions are true). Handing over a page sets that page's PassLibraryPage knowledge flag,
 * removes the page item from the player and then adds ProgressSaves. All conditions arrive as
 * Func<bool> delegates rather than fixed bools, so each stage takes its flags from the caller
 * instead of reading game state itself.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Quests;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace CodeBase.StaticData.Dialogs.OldMill
{
  public partial class TheOldMill
  {
    /// <summary>
    /// Offered only where callers gate it with And(ravenAndUntransformedIntroSeen, dontTellRitual);
    /// the reply is spliced in from RitualExplanationLines via Insert, which defers building it until
    /// the line is chosen.
    /// </summary>
    private static PlayerLine RitualQuestion() =>
      ScenarioExtensions.ToPlayerLine("Hey you two. Do you know anything about transfiguration ritual?", "1_ritual",
        () => new[]{Insert(RitualExplanationLines)});

    /// <summary>
    /// Makes the exit choice that all three stages share; only the wording and id differ, with
    /// skip_1, skip_2 and skip_3 in order. Its reply is fixed: ShortSilence, then RestoreCamera,
    /// then ForceEnd, and this sequence is the last thing the choice contributes. Because ForceEnd
    /// comes last, the silence and the camera reset sit ahead of it in the reply. Picking this line
    /// never sets a knowledge flag or adds ProgressSaves, so leaving makes no change to the stage's
    /// flags. This is unlike the hand-over choices, which set their PassLibraryPage flag, remove
    /// the page item and add ProgressSaves. Each stage builds two separate instances of this line,
    /// one in the has-page branch and one in the Else branch, so a text change has to be made in
    /// both.
    /// </summary>
    private static PlayerLine LeaveLibrarians(string text, string id) =>
      ScenarioExtensions.ToPlayerLine(text, id, () => new[]
        {ShortSilence, RestoreCamera, ForceEnd});

    // Before the first page is handed over
    private static IEnumerable<DialogLine> LibrariansBeforePage1(Func<bool> firstTimeSeen,
      Func<bool> playerHasLibraryPage1, Func<bool> ravenAndUntransformedIntroSeen, Func<bool> dontTellRitual) =>
      new[]
      {
        ScenarioExtensions.Then(firstTimeSeen, () => LibrariansFirstMeeting(ravenAndUntransformedIntroSeen, dontTellRitual)).
          Else(Librarians_Sword_Or_Shield),
        ScenarioExtensions.Then(playerHasLibraryPage1, () => new[]
        {
          ScenarioExtensions.SaysOneOf("player",
            LeaveLibrarians("I’ve got other stuff to take care of. ", "skip_1"),
            ScenarioExtensions.ToPlayerLine("It was the sword, see? Where’s my reward?", "accept_1",
              () => new[]
              {
                Knowledge(x => x.Dialogs.OldMill.PassLibraryPage1 = true),
                ScenarioExtensions.LosesItem("player", ItemPrototypeId.LibraryPage1),
                ProgressSaves
              }),
            ScenarioExtensions.Then(ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual), RitualQuestion))
        }).Else(() => new[]
        {
          ScenarioExtensions.SaysOneOf("player",
            LeaveLibrarians("I’ve got other stuff to take care of. ", "skip_1"),
            ScenarioExtensions.Then(ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual), RitualQuestion))
        })
      };

    /// <summary>
    /// Plays the scripted first exchange between the two librarians and the imp, and
    /// LibrariansBeforePage1 uses it only when firstTimeSeen is true. The ritual choice is an entry
    /// inside the sequence, offered early in the talk, so the lines after it still play whichever
    /// option the player picks. "*Continue listening.*" only adds one ShortSilence. When the And
    /// condition is false, that entry offers no choice and the exchange runs straight through. The
    /// last three entries come after all the speech. They set the LibrariansTask quest to its
    /// HelpTheLibrarians step, set FirstTimeSeenMillLibraryLibrarians and then add ProgressSaves,
    /// placed after both state changes. Because this first-meeting flag is set here, a later call
    /// with a false firstTimeSeen takes the Librarians_Sword_Or_Shield branch instead, as long as
    /// the caller's delegate reflects the flag.
    /// </summary>
    private static IEnumerable<DialogLine> LibrariansFirstMeeting(Func<bool> ravenAndUntransformedIntroSeen,
      Func<bool> dontTellRitual) =>
      new[]
      {
        ScenarioExtensions.Says("librarian1", "What’s the worst, my memory is getting dim.", "1_memory"),
        ShortSilence,
        ScenarioExtensions.Says("librarian1", "I’m not even sure if first was the sword…", "2_sword_first"),
        ShortSilence,
        ScenarioExtensions.Then(ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual), () => new[]
        {
          ScenarioExtensions.SaysOneOf("player",
            RitualQuestion(),
            ScenarioExtensions.ToPlayerLine("*Continue listening.*", "02_listen", () => new[]{ShortSilence}))
        }),
        ScenarioExtensions.Says("librarian2", "Fool! First there was the Dice!", "1_dice", 1.5f),
        ShortSilence,
        ScenarioExtensions.Says("librarian1", "Not that! The first artifact destroyed by the First Hero.", "3_artifact_destroyed"),
        ShortSilence,
        ScenarioExtensions.Says("librarian2", "As far as I can remember, it was a shield…", "2_remember_shield", 2.9f),
        ShortSilence,
        ScenarioExtensions.Says("librarian1", "Wait, I am pretty sure it was a sword!", "4_sure_sword"),
        ShortSilence,
        ScenarioExtensions.Says("imp", "Oh, who really cares!", "1_really_cares"),
        ShortSilence,
        ScenarioExtensions.Says("librarian1", "Shush!", "5_shush"),
        ShortSilence,
        ScenarioExtensions.Says("librarian2", "We do. Knowledge is the most important thing for librarians.", "3_important_librarians"),
        ShortSilence,
        ScenarioExtensions.Says("librarian1", "We are the keepers of the Knowledge. We must keep it…", "6_keepers_knowledge"),
        ShortSilence,
        ScenarioExtensions.Says("librarian2", "And we will generously reward those who help us restore it.", "4_generously_reward"),
        ShortSilence,
        ScenarioExtensions.Says("librarian1", "And you might even learn something useful. Who knows?", "7_learn_useful"),
        ShortSilence,
        SetQuestStep(QuestId.LibrariansTask, QuestStepId.HelpTheLibrarians),
        Knowledge(x => x.Dialogs.OldMill.FirstTimeSeenMillLibraryLibrarians = true),
        ProgressSaves
      };

    // After the first page, before the second one
    private static IEnumerable<DialogLine> LibrariansBeforePage2(Func<bool> firstTimeAfterPassPage1,
      Func<bool> playerHasLibraryPage2, Func<bool> ravenAndUntransformedIntroSeen, Func<bool> dontTellRitual) =>
      new[]
      {
        ScenarioExtensions.Then(firstTimeAfterPassPage1, SwordFirstTimeLines).Else(SwordRepeatLines),
        ScenarioExtensions.Then(playerHasLibraryPage2, () => new[]
        {
          ScenarioExtensions.SaysOneOf("player",
            LeaveLibrarians("You two are lunatics, you know that?", "skip_2"),
            ScenarioExtensions.ToPlayerLine("This may settle your dispute.", "accept_2",
              () => new[]
              {
                Knowledge(x => x.Dialogs.OldMill.PassLibraryPage2 = true),
                ScenarioExtensions.LosesItem("player", ItemPrototypeId.LibraryPage2),
                ProgressSaves
              }),
            ScenarioExtensions.Then(ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual), RitualQuestion))
        }).Else(() => new[]
        {
          ScenarioExtensions.SaysOneOf("player",
            LeaveLibrarians("You two are lunatics, you know that?", "skip_2"),
            ScenarioExtensions.Then(ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual), RitualQuestion))
        })
      };

    // After the second page, before the third one
    private static IEnumerable<DialogLine> LibrariansBeforePage3(Func<bool> firstTimeAfterPassPage2,
      Func<bool> playerHasLibraryPage3, Func<bool> ravenAndUntransformedIntroSeen, Func<bool> dontTellRitual) =>
      new[]
      {
        ScenarioExtensions.Then(firstTimeAfterPassPage2, FleshAndBloodFirstTimeLines).Else(FleshAndBloodRepeatLines),
        ScenarioExtensions.Then(playerHasLibraryPage3, () => new[]
        {
          ScenarioExtensions.SaysOneOf("player",
            LeaveLibrarians("Yes, he executed him!", "skip_3"),
            ScenarioExtensions.ToPlayerLine("I really hope it’s worth the trouble.", "accept_3",
              () => new[]
              {
                Knowledge(x => x.Dialogs.OldMill.PassLibraryPage3 = true),
                ScenarioExtensions.LosesItem("player", ItemPrototypeId.LibraryPage3),
                ProgressSaves
              }),
            ScenarioExtensions.Then(ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual), RitualQuestion))
        }).Else(() => new[]
        {
          ScenarioExtensions.SaysOneOf("player",
            LeaveLibrarians("Yes, he executed him!", "skip_3"),
            ScenarioExtensions.Then(ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual), RitualQuestion))
        })
      };
  }
}
