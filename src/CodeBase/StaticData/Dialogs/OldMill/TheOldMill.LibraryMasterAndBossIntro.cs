/*
 * Registers the Old Mill library and boss-intro dialog scenarios into a DialogRepository. Each
 * private static method adds one scenario under its DialogScenarioId as an ordered list of entries
 * built with Says, ChangesOpacity and similar extension calls. Five of the scenarios share one
 * shape: camera focus, a one-second silence, alternating speaker lines, opacity changes on the
 * actors, a half-second unscaled silence, then permanent deactivation. The notes scenario reads
 * player knowledge flags through lambdas to pick its lines, and the boss intro writes quest and
 * choice data before turning the Miller hostile and saving. The methods share no state and only
 * touch the repository passed in.
 */
using System.Linq;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Quests;
using Data.Knowledge;
using Gameplay.Dialogs.StageDialogs;

namespace CodeBase.StaticData.Dialogs.OldMill
{
  public partial class TheOldMill
  {
    /// <summary>
    /// Builds the notes scene in a fixed order. The imp reads the same run of hint lines every
    /// time, then one of two conditional blocks applies depending on
    /// RavenAndUntransformedIntroSeen. The scene closes with SaysOneOfWithLoop over three player
    /// lines, and every one of them returns DialogRepository.ForceEnd as its follow-up, so
    /// whichever line is picked, the next step is the same.
    /// </summary>
    private static void AddMillLibraryRavenAndUntransformedHint(DialogRepository repo)
    {
      var first = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedRitualStarted && !DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedRitualCompleted);
      // Each condition wraps a lambda, so the knowledge flag is read whenever the condition is
      // evaluated rather than once at registration. A flag set later in play therefore still
      // changes which block is used.
      var second = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedIntroSeen);
      // Reads the same flag as second with the opposite sense. When the intro is unseen, third
      // holds and the imp calls the notes gibberish. When it is seen, second holds and the imp
      // suggests asking the two librarians.
      var third = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedIntroSeen);

      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryRavenAndUntransformedHint,
        DialogRepository.ShortSilence,
        "imp".Says("Looks like someone's notes...", "note_1", 1.2f),
        DialogRepository.ShortSilence,
        "imp".Says("\"Transfiguration of living objects...\"", "note_2", 1.7f),
        DialogRepository.ShortSilence,
        "imp".Says("\"The light blinds the seeker, the darkness shall unveil hidden.\"", "hint_1", 2.2f),
        DialogRepository.ShortSilence,
        "imp".Says("\"The leader of ritual has to anchor himself be an art of Alchemy.\"", "hint_2", 2.2f),
        "imp".Says("\"Flesh is to be prepared as well.\"", "hint_3", 1.9f),
        DialogRepository.ShortSilence,
        "imp".Says("\"And stabilized then by Blood, but leader sheds blood first.\"", "hint_4", 2.5f),
        "imp".Says("\"The last step is to bind by Alchemy to a desired form.\"", "hint_5", 2.5f),
        DialogRepository.ShortSilence,
        third.Then(() => new DialogLine[]
        {
          DialogRepository.ShortSilence,
          "imp".Says("What is this gibberish?", "not_useful_now", 1.5f)
        }),
        second.Then(() => new DialogLine[]
        {
          "imp".Says("Okay, that's order, but it doesn't explain which potions to use on whom.", "librarians_1", 2.5f),
          DialogRepository.ShortSilence,
          "imp".Says("We could ask those two arguing wackos we saw before.", "librarians_2", 2.5f)
        }),
        "player".SaysOneOfWithLoop(1, () => new PlayerLine[]
        {
          "Hmm, it would be usefult to talk to someone about this.".ToPlayerLine("player/librarian_hint_1", () => new[] { DialogRepository.ForceEnd }),
          "I definitely need to get in touch with alchemists first, they know everything about potions.".ToPlayerLine("player/librarian_hint_2", () => new[] { DialogRepository.ForceEnd }),
          "The papers have left me sleepy… I need to go to sleep! Empty promises, huh?".ToPlayerLine("player/wasnt_really_about_sleep", () => new[] { DialogRepository.ForceEnd })
        })
      );
    }

    /// <summary>
    /// Memory scene with the first hero and the Miller. The closing order matters: both actors get
    /// an opacity change, then the unscaled half-second silence runs, and only after that pause are
    /// both deactivated permanently. Only the first ChangesOpacity passes waitToEnd: false; the
    /// second uses the default. Keys such as plot_1 to plot_3 appear under both speakers, so a key
    /// string alone does not pick out one line.
    /// </summary>
    private static void AddMillLibraryMasterAndFirstHero1(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryMasterAndFirstHero1,
        "cameraFocus".GetsCameraFocus(),
        DialogRepository.SilenceFor(1f),
        
        "firstHero".Says("I may turn a blind eye to your precious school of mumbo-jumbo.", "plot_1", 2.2f),
        DialogRepository.ShortSilence,
        "firstHero".Says("But results must be achieved soon, Miller.", "plot_2", 1.8f),
        DialogRepository.ShortSilence,
        "firstHero".Says("<shakeall a=0.15>The Arcanum will obey my will!</shakeall>", "plot_3", 1.9f),
        DialogRepository.ShortSilence,
        "firstHero".Says("Find. Me. The Solution.", "plot_4", 1.7f),
        DialogRepository.ShortSilence,
        "firstHero".Says("Are we clear?", "plot_5", 1.5f),
        DialogRepository.ShortSilence,
        
        "masterOfTheMill".Says("...", "plot_1", 1.5f),
        "masterOfTheMill".Says("Yes.", "plot_2", 1.5f),
        DialogRepository.ShortSilence,
        
        "firstHero".Says("...Your little students need your wing to hide under, who knows, what may happen to them otherwise?", "plot_6", 3.1f),
        DialogRepository.ShortSilence,
        "firstHero".Says("So let's try again.", "plot_7", 1.2f),
        DialogRepository.ShortSilence,
        
        "firstHero".Says("Yes, <i>what</i>, Miller?", "plot_8", 1.8f),
        DialogRepository.ShortSilence,
        "masterOfTheMill".Says("Yes... Master.", "plot_3", 1.5f),
        DialogRepository.UnskippableShortSilence,
        
        "masterOfTheMill".ChangesOpacity(to: 1f, waitToEnd: false),
        "firstHero".ChangesOpacity(to: 1f),

        DialogRepository.UnscaledSilenceFor(.5f),
        
        "masterOfTheMill".DeactivatesPermanently(),
        "firstHero".DeactivatesPermanently()
      );

   
      /// <summary>
      /// Holo-table scene. Unlike the memory scenes, it has no camera focus, opacity change or
      /// DeactivatesPermanently entry, so nothing here removes the table. The table's opening line
      /// passes false as the fourth Says argument, as the candle's line does. All other lines are
      /// the imp's, and each is followed by ShortSilence, including the last.
      /// </summary>
      private static void AddMillLibraryHoloTable(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryHoloTable,

        "table".Says("*mechanical whirring and eerie sounds*", "1_sounds", 3.1f, false),
        DialogRepository.ShortSilence,

        "imp".Says("Ooooh, I knew Miller is smart, but didn't expect him to actually figure it out!", "1_smart", 2.3f),
        DialogRepository.ShortSilence,
        "imp".Says("Kid, this device has captured the moment of The Great Roll, the cacophony of chaotic changes!", "2_world_creation", 2.6f),
        DialogRepository.ShortSilence,
        "imp".Says("A pleiad of Cataclysms: each turn sparked a new world to manifest.", "3_new_world", 1.9f),
        DialogRepository.ShortSilence,
        "imp".Says("Until the Dice settled down on one face...", "4_settled_down", 1.7f),
        DialogRepository.ShortSilence,
        "imp".Says("The Genesis. The moment your world was created.", "5_creation", 2.1f),
        DialogRepository.ShortSilence,
        "imp".Says("And a new turn would erase it... but that's only if some sicko would want to do it, that is.", "6_sicko", 2.4f),
        DialogRepository.ShortSilence
      );

    /// <summary>
    /// Lecture-hall memory scene with a third speaker, invisibleStudent1, who only has a line. Only
    /// masterOfTheMill gets the opacity change and permanent deactivation at the end, so the
    /// student actor is left untouched by this scenario.
    /// </summary>
    private static void AddMillLibraryMasterInLectureHall(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryMasterInLectureHall,
        "cameraFocus".GetsCameraFocus(),
        DialogRepository.SilenceFor(1f),

        "masterOfTheMill".Says("We are on the verge of a new era of the Mill.", "new_age", 1.9f),
        DialogRepository.ShortSilence,

        "masterOfTheMill".Says("The project I mentioned brings exceptional possibilities for all of us!", "project", 3.5f),
        DialogRepository.ShortSilence,

        "invisibleStudent1".Says("What is the subject of it, Headmaster?", "what_proj", 1.9f),
        DialogRepository.ShortSilence,

        "masterOfTheMill".Says("You will see everything for yourselves very soon.", "soon", 2.1f),
        DialogRepository.ShortSilence,

        "masterOfTheMill".ChangesOpacity(to: 1f),
        DialogRepository.UnscaledSilenceFor(.5f),
        "masterOfTheMill".DeactivatesPermanently()
      );

    /// <summary>
    /// First Miller and uncle memory scene. It uses the same closing sequence as the first-hero
    /// scene: the uncle's opacity change passes waitToEnd: false, the Miller's uses the default,
    /// then the half-second unscaled silence, then both deactivations.
    /// </summary>
    private static void AddMillLibraryMasterAndUncle1(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryMasterAndUncle1,
        "cameraFocus".GetsCameraFocus(),
        DialogRepository.SilenceFor(1f),
        
        "uncle".Says("Bloody gobshite!", "plot_1", 1.3f),
        DialogRepository.ShortSilence,
        "uncle".Says("He put you on a magic leash, he muzzled you like a feral dog!", "break", 2.6f),
        DialogRepository.ShortSilence,
        "uncle".Says("Yet you're limp like your dick in our attempts to break <i>you</i> free!", "free", 2.8f),
        DialogRepository.ShortSilence,
        "uncle".Says("We <b>know</b> what must be done!", "try", 1.6f),
        DialogRepository.ShortSilence,
        "masterOfTheMill".Says("...Thank you, old friend.", "break_right", 1.8f),

        "uncle".ChangesOpacity(to: 1f, waitToEnd: false),
        "masterOfTheMill".ChangesOpacity(to: 1f),

        DialogRepository.UnscaledSilenceFor(.5f),

        "uncle".DeactivatesPermanently(),
        "masterOfTheMill".DeactivatesPermanently()
      );

    /// <summary>
    /// Candle pickup scene. The player receives and equips ItemPrototypeId.Candle before the
    /// scene's candle actor is deactivated permanently. Because of this order, the item is granted
    /// before the object leaves the stage, and both happen as the scenario's last two entries.
    /// </summary>
    private static void AddMillLibraryCandle(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryCandle,
        DialogRepository.ShortSilence,
        
        "candle".Says("*pshhhh*", "break_right", 1.8f, false),
        DialogRepository.ShortSilence,

        "imp".Says("Ohhh, that's a powerful artifact! Miller's an expert on them!", "1_artifact", 1.6f),
        DialogRepository.ShortSilence,
        "imp".Says("Well, more like he's the <i>only</i> one who knows precisely how they work.", "2_knows_precisely", 2.2f),
        DialogRepository.ShortSilence,

        "imp".Says("But I think I will be able to make use of it in the dark anyways.", "3_make_use", 2.1f),
        DialogRepository.ShortSilence,
        "imp".Says("No, i won't just \"light it, duh\"! Just... take it!", "4_take_it", 1.9f),

        "player".ReceivesAndEquips(ItemPrototypeId.Candle),
        "candle".DeactivatesPermanently()
      );

    /// <summary>
    /// Second Miller and uncle memory scene, following the same five-beat shape. Here the two uncle
    /// lines at the end run back to back with no silence between them, before the paired opacity
    /// changes and deactivations.
    /// </summary>
    private static void AddMillLibraryMasterAndUncle2(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryMasterAndUncle2,
        "cameraFocus".GetsCameraFocus(),
        DialogRepository.SilenceFor(1f),

        "masterOfTheMill".Says("The Coin is ready.", "coin", 1.5f),
        DialogRepository.ShortSilence,
        
        "uncle".Says("Are you sure this whole rigmarole of anchoring Leash to the Coin works?", "plan", 3.1f),
        DialogRepository.ShortSilence,
        "masterOfTheMill".Says("Linked spell annihilates when destroyed by the hand of who casted it.", "explains_1", 3.1f),
        DialogRepository.ShortSilence,
        "masterOfTheMill".Says("And since the Bane Ceremon is <i>always</i> held by First Hero...", "explains_2", 2.9f),
        DialogRepository.ShortSilence,
        
        "uncle".Says("Ugh.", "grump_1", 0.6f),
        "uncle".Says("I'd still prefer the good ol' sword to the chest way.", "grump_2", 2.3f),
        
        "uncle".ChangesOpacity(to: 1f, waitToEnd: false),
        "masterOfTheMill".ChangesOpacity(to: 1f),

        DialogRepository.UnscaledSilenceFor(.5f),

        "uncle".DeactivatesPermanently(),
        "masterOfTheMill".DeactivatesPermanently()
      );

    /// <summary>
    /// Third Miller and uncle memory scene. Like the others, it reuses plot_1 and plot_2 as keys
    /// under both speakers. It ends with the same opacity, pause and deactivation order, which
    /// removes both actors for good once it has played.
    /// </summary>
    private static void AddMillLibraryMasterAndUncle3(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryMasterAndUncle3,
        "cameraFocus".GetsCameraFocus(),
        DialogRepository.SilenceFor(1f),

        "uncle".Says("The boy can do this.", "plot_1", 1.6f),
        DialogRepository.ShortSilence,
        "masterOfTheMill".Says("Aren't you worried at least a tiny bit?", "plot_1", 1.9f),
        DialogRepository.ShortSilence,

        "uncle".Says("I've raised a hero.", "plot_2", 1.4f),
        "uncle".Says("And when... ahem, <i>if</i> he fails, Imp can take care of them both.", "plot_3", 2.8f),
        DialogRepository.ShortSilence,
        "masterOfTheMill".Says("The Coin still gets into the hands of the Brotherhood, one way or another.", "plot_2", 3f),
        DialogRepository.ShortSilence,

        "uncle".ChangesOpacity(to: 1f, waitToEnd: false),
        "masterOfTheMill".ChangesOpacity(to: 1f),
        DialogRepository.UnscaledSilenceFor(.5f),
        
        "uncle".DeactivatesPermanently(),
        "masterOfTheMill".DeactivatesPermanently()
      );
    
    /// <summary>
    /// Two-line imp reaction with no silence before the first line or after the last. The only
    /// silence sits between the two lines.
    /// </summary>
    private static void AddMillLibraryImpAfterWind(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillLibraryImpAfterWind,
        "imp".Says("Wow, you took those blows like a champ!", "1_pun", 1.5f),
        DialogRepository.ShortSilence,
        "imp".Says("What? Too \"punny\" for you?", "2_too_punny", 1.1f)
      );

    /// <summary>
    /// Boss intro. The hero moves to point 1 before the Miller's outburst. The quest step for
    /// UnclesTask is then set to MendMillersMind, and MasterOfTheMillIntroSeen is added to the Old
    /// Mill choices through AddUnique. The actor is then made hostile with activateAfterDefeated:
    /// true. ProgressSavesWithoutPosition is the last entry, so the quest step and choice written
    /// earlier in the sequence come before the save entry.
    /// </summary>
    private static void AddMillMasterOfTheMillBossIntro(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MillMasterOfTheMillBossIntro,
        "imp".Says("Huh?", "huh", 0.9f),
        DialogRepository.HeroMovesTo(1),
        DialogRepository.ShortSilence,

        "masterOfTheMill".Says("YOUR FAULT! HOW DARE YOU COME HERE AFTER YOU FAILED?!", "incoherent_1", 2f),
        DialogRepository.ShortSilence,
 
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.MendMillersMind),
        DialogRepository.Knowledge(x => x.Choices.OldMill.AddUnique(Choice.MasterOfTheMillIntroSeen)),
        
        "masterOfTheMill".BecomesHostile(activateAfterDefeated: true),
        DialogRepository.ProgressSavesWithoutPosition
        );
  }
}
