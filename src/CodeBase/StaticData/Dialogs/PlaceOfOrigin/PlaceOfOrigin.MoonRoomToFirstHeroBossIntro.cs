/*
 * Registers five stage dialog scenarios for the Place of Origin area, each in its own static
 * method that takes the shared DialogRepository and hands it one ordered list of steps under a
 * DialogScenarioId. The steps are spoken lines, silences, movement and effect steps, player
 * choices, and conditional blocks built with ScenarioExtensions.Then. Conditions and Knowledge
 * steps all work on DialogRepository.Player.Knowledge, so a flag written at the end of one
 * playthrough changes what the same scenario plays next time. The conditions are lambdas, so they
 * read the player's knowledge each time they are evaluated, not once when the scenario is
 * registered.
 */
using System;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using Data.Knowledge;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
  public partial class PlaceOfOrigin
  {
    /// <summary>
    /// Builds the statue remark in the moon room; the imp's closing lines depend on which puzzle
    /// the player chose to solve first.
    /// </summary>
    private static void AddPOMoonRoomStatue(DialogRepository repo) {
      // Each condition checks the PlaceOfOrigin choice list for a different entry, and the two are
      // used as independent checks rather than as if/else, so the branch that runs depends only on
      // which entries the list holds.
      var (wentToMoonFirst, goToSunFirst) = (Condition(() => DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon)),
                                             Condition(() => DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun)));
      
      // The three common imp lines play in every case; the two Then blocks follow in order, moon
      // branch first, and add their lines only under their own condition.
      repo.AddStageDialogScenario(
        DialogScenarioId.POMoonRoomStatue,
        ShortSilence,
        "imp".Says("That statue... this whole place...", "1_statue", 1.2f),
        ShortSilence,
        "imp".Says("It bleeds with darkness from the beyond.", "2_bleeds_w_darkness", 1.6f),
        ShortSilence,
        "imp".Says("Maybe it serves as barrier as well? I never knew this was here.", "2.5_bleeds_w_darkness", 2.1f),
        ScenarioExtensions.Then(
          wentToMoonFirst, () => new DialogLine[]
          {
            "imp".Says("At least side the sacrificial lamb won't actually die here.", "3_wont_die", 2.1f),
            ShortSilence,
            "imp".Says("Although, I'm not sure if that can cheer anyone up.", "4_not_cheering", 1.9f),
          }),
        ScenarioExtensions.Then(
          goToSunFirst, () => new DialogLine[]
          {
            "imp".Says("I wonder if the First Hero needed to use someone here as well.", "5_fh_needed_to_use", 2.1f),
          })
        );
    }

    /// <summary>
    /// Builds a short exchange with the coffin that plays in full once and is cut short on later
    /// visits.
    /// </summary>
    private static void AddPOMoonRoomSacrificedConvo(DialogRepository repo) {
      // Reads the same flag that the final Knowledge step of this scenario sets, so Seen is false
      // on the first playthrough and true after it has finished once.
      Func<bool> Seen = Condition(() => DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.MoonRoomSacrificedConvoTalked);
      // On a repeat visit Seen is true and ForceEnd fires right after "Ugh, screw you.", so the
      // later coffin lines are skipped; the Knowledge step at the end runs only on a full
      // playthrough, and the flag is already set by then in any case.
      repo.AddStageDialogScenario(DialogScenarioId.POMoonRoomSacrificedConvo,
                                  ShortSilence,
                                  "imp".Says("Hey, uh... Taking a nap? Comfy and refreshing I hope?", "1_hey_joke", 2.1f),
                                  ShortSilence,
                                  "coffin".Says("Ugh, screw you.", "1_f_u", 1.1f),
                                  ScenarioExtensions.Then(Seen,
                                                          () => new DialogLine[]
                                                          {
                                                            ForceEnd,
                                                          }),
                                  ShortSilence,
                                  "coffin".Says("Feels strange, it's not sleeping, more like... fading out?", "2_cant_describe", 2.1f),
                                  ShortSilence,
                                  "coffin".Says("Go. I'm tired and eternity feels like a blink...", "3_leave", 1.9f),
                                  
                                  Knowledge(x => x.Dialogs.PlaceOfOrigin.MoonRoomSacrificedConvoTalked = true));
    }
    /// <summary>
    /// Builds the farewell before the final confrontation, where each ally speaks only if they are
    /// not down, and Tormentress also requires the TormentressSaved choice from FishermanTown.
    /// </summary>
    private static void AddPOLastGoodbyes(DialogRepository repo) {
      (Func<bool> ApprenticeIsNotDown, Func<bool> UncleIsNotDown, Func<bool> StorgzIsNotDown, Func<bool> VerzillaIsNotDown, Func<bool> ByeSeen) =
        (Condition(() => !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.ApprenticeDown),
         Condition(() => !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.UncleDown),
         Condition(() => !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.StorgzDown),
         Condition(() => DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved) && !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.TormentressDown),
         Condition(() => DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.LastGoodbyesSeen));
      
      // The ByeSeen block comes first and ends with ForceEnd, so once LastGoodbyesSeen is set, a
      // repeat only plays the imp's "definitely ready" line. The first time, the goodbyes play in
      // the order the Then blocks are listed (apprentice, storgz, tormentress, uncle), not the
      // order of the condition tuple. Any ally flagged down is left out, and LastGoodbyesSeen is
      // written only after all four blocks.
      repo.AddStageDialogScenario(DialogScenarioId.POLastGoodbyes,
                                  ScenarioExtensions.Then(
                                    ByeSeen,
                                    () => new DialogLine[]
                                    {
                                      ShortSilence,
                                      "imp".Says("Okay, enough of stalling! You're definitely ready now.",
                                                 "02_definitely_ready", 1.9f),
                                      ForceEnd,
                                    }),
                                  "imp".Says("So... bud, are you sure you're ready?", "01_ready", 1.2f),
                                  ShortSilence,
                                  ScenarioExtensions.Then(
                                    ApprenticeIsNotDown,
                                    () => new DialogLine[]
                                    {
                                      "apprentice".Says("Although the chances are minuscule...", "1_minuscule", 1.2f),
                                      ShortSilence,
                                      "apprentice".Says("Part of me wishes I would survive this to at least document everything that happened.", "2_document", 2.4f),
                                      ShortSilence,
                                    }),
                                  ScenarioExtensions.Then(
                                    StorgzIsNotDown,
                                    () => new DialogLine[]
                                    {
                                      ShortSilence,
                                      "storgz".Says("Are you waiting for last wise words or a kiss for good luck?",
                                                    "1_couldnt_go_through", 1.9f),
                                      ShortSilence,
                                      "storgz".Says("Just go and do the right thing.", "2_be_good", 1.5f),
                                    }),
                                  ScenarioExtensions.Then(
                                    VerzillaIsNotDown,
                                    () => new DialogLine[]
                                    {
                                      ShortSilence,
                                      "tormentress".Says("I haven't even thanked you for my rescue, bucket-head.",
                                                         "1_thanked_you", 1.7f),
                                      ShortSilence,
                                      "tormentress".Says(
                                        "So... I... Thaaaa... Ah, fuck it, I just owe you a good barrel of rum.",
                                        "2_rum_barrel", 2.1f),
                                      ShortSilence,
                                      "tormentress".Says("Now go kick that old land lubber's ass!", "3_go_kick_ass", 1.4f),
                                    }),
                                  ScenarioExtensions.Then(
                                    UncleIsNotDown,
                                    () => new DialogLine[]
                                    {
                                      ShortSilence,
                                      "uncle".Says(
                                        "Listen up, boy. I wish I could kick that bafoon's ass on my own, but...",
                                        "1_listen_up", 1.9f),
                                      ShortSilence,
                                      "uncle".Says(
                                        "You are the New Hero, son. Whatever happens, know, that your old Uncle is proud of you.",
                                        "2_new_hero", 2.3f),
                                    }),
                                  Knowledge(x => x.Dialogs.PlaceOfOrigin.LastGoodbyesSeen = true),
                                  ShortSilence
                                 );
      
    }
    /// <summary>
    /// Builds the scene where the Greed room opens: the hero walks in, the gear turns golden, the
    /// imp warns and fades, and Greed speaks before the player is given a reply.
    /// </summary>
    private static void AddPOGreedRoomOpens(DialogRepository repo) {
      var ConditionedScenarios
        = (
          Condition(() => !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.ApprenticeDown),
          Condition(() => !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.StorgzDown),
          Condition(() => !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.UncleDown),
          Condition(() => DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved) && !DialogRepository.Player
            .Knowledge.Dialogs.PlaceOfOrigin.TormentressDown)
        );
      
      
      // Hero movement, the MadeAllGearGolden step and the imp's opacity change run as steps in the
      // list, in order, between the spoken lines, so their position fixes when they happen
      // relative to the dialogue. The single "Who are you?" option is passed to SaysOneOf as a
      // factory that builds its follow-up lines.
      repo.AddStageDialogScenario(DialogScenarioId.POGreedRoomOpens,
                                  HeroMovesTo(1),
                                  MadeAllGearGolden,
                                  ShortSilence,
                                  "imp".Says("Finally. This is it.", "intro_angry_01", 3.4f),
                                  ShortSilence,
                                  "imp".Says("Kid, I'm not sure who is there, but it emanates excessive power, nothing I've ever seen before.", "intro_warning", 3.7f),
                                  ShortSilence,
                                  ImpChangesOpacity(.2f, .75f),
                                  HeroMovesTo(2),
                                  
                                  ShortSilence,
                                  "Greed".Says("You've been trying to reach me for so long...", "intro_01", 2.2f),
                                  ShortSilence,
                                  "Greed".Says("Yet you stand at either dusk or dawn of my era.", "intro_02", 1.9f),
                                  ShortSilence,
                                  "Greed".Says("Your steps shape the future, regardless of what you choose.", "intro_03", 1.7f),
                                  "player".SaysOneOf(
                                    "Who are you?".ToPlayerLine("who_r_you", () => new DialogLine[]
                                    {
                                    })
                                  )
                                 );
    }

    /// <summary>
    /// Builds the First Hero pre-fight talk, where the player picks one of three replies after the
    /// hero's threats.
    /// </summary>
    private static void AddFirstHeroBossIntro(DialogRepository repo) {
      // Of the three options, only the lore branch and the skip branch end the talk. Each of them
      // adds FirstHeroIntroSeen with AddUnique, so a repeat does not duplicate the entry, then
      // makes "firstHero" hostile and runs ProgressSavesWithoutPosition. The sass branch sets no
      // flag and starts no fight; it ends with MoveTo(1) instead. The options come from a factory
      // lambda, so SaysOneOfWithLoop gets a fresh PlayerLine array each time it calls it.
      repo.AddStageDialogScenario(DialogScenarioId.FirstHeroBossIntro,
                                  HeroMovesTo(1),
                                  ShortSilence,
                                  "imp".Says("You've made us chase you for quite a while, huh?", "huh", 2.1f),
                                  ShortSilence,
                                  "firstHero".Says("Fools. Your presence here is irrelevant.", "t_threat_1", 2.1f),
                                  ShortSilence,
                                  "firstHero".Says("The only thing you achieved is making your end painful.", "t_threat_2", 2.1f),
                                  ShortSilence,
                                  "player".SaysOneOfWithLoop(
                                    1,
                                    () => new PlayerLine[]
                                    {
                                      "So... all of this. Just to get more?".ToPlayerLine("01_lore_1", () => new DialogLine[]
                                      {
                                        ShortSilence,
                                        "firstHero".Says("So simple questions, such complex answers.", "01_lore_01", 1.9f),
                                        ShortSilence,
                                        "firstHero".Says("You never knew what you've been missing. None of you.", "01_lore_02", 2.1f),
                                        ShortSilence,
                                        "firstHero".Says("But <i>I</i> know. This world is imperfect, just slightly off by a fracture.", "01_lore_03", 2.2f),
                                        ShortSilence,
                                        "firstHero".Says("A random chance made us... incomplete.", "01_lore_04", 1.4f),
                                        ShortSilence,
                                        "firstHero".Says("So irritating. So unfair.", "01_lore_05", 1.6f),
                                        ShortSilence,
                                        "firstHero".Says("And I simply am... fixing it.", "01_lore_06", 1.6f),
                                        ShortSilence,
                                        "imp".Says("Ri-ight. And it has nothing to do with you wanting more power for your \"selfless\" ass.", "01_lore_01", 2.9f),
                                        ShortSilence,
                                        "firstHero".Says("Behind that bravado you are trembling so much, little imp.", "01_lore_08", 2.1f),
                                        ShortSilence,
                                        "firstHero".Says("In fear of what I did to one of your kind?", "01_lore_09", 2.1f),
                                        ShortSilence,
                                        "firstHero".Says("Or... You fear <i>your</i> Hero will do the same.", "01_lore_10", 2.5f),
                                        ShortSilence,
                                        "imp".Says("Shut up! He's nothing like you! We are friends and he'll never do such a thing!", "01_lore_02", 3.1f),
                                        ShortSilence,
                                        "firstHero".Says("Betrayal doesn't come from enemies, little Imp.", "01_lore_11", 1.8f),
                                        ShortSilence,
                                        "firstHero".Says("But enough of talking.", "01_lore_12", 1.3f),
                                        ShortSilence,
                                        "firstHero".Says("<shakeall = 0.01>Embrace the End.</shakeall>", "01_lore_13", 1.5f),
                                        Knowledge(
                                          x => x.Choices.PlaceOfOrigin.AddUnique(Choice.FirstHeroIntroSeen)),
                                        "firstHero".BecomesHostile(),
                                        ProgressSavesWithoutPosition
                                      }),
                                      "Or yours.".ToPlayerLine("01_sass_1", () => new DialogLine[]
                                      {
                                        ShortSilence,
                                        "firstHero".Says("You have no clue what you're up against.", "01_sass_01", 2.1f),
                                        ShortSilence,
                                        "imp".Says("I doubt <i>you</i> know what you're up against!", "01_sass_01", 1.9f),
                                        ShortSilence,
                                        MoveTo(1)
                                      }),
                                      "Enough talking, more fighting.".ToPlayerLine("01_skip_1", () => new DialogLine[]
                                      {
                                        "firstHero".Says("Fool. You've brought it on yourself.", "01_skip_01", 2.1f),
                                        Knowledge(
                                          x => x.Choices.PlaceOfOrigin.AddUnique(Choice.FirstHeroIntroSeen)),
                                        "firstHero".BecomesHostile(),
                                        ProgressSavesWithoutPosition
                                      }),
                                    })
                                 );
    }
  }
}
