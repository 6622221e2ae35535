/*
 * Registers the stage dialog scenarios for the trader and the laughing chest on the second, third
 * and fourth floors and the back stage, sixteen in all, each under its own DialogScenarioId. AddTo
 * is the single public entry point and calls one private builder per scenario. Each builder makes
 * one AddStageDialogScenario call with an ordered list of dialog lines that ends in a SaysOneOf
 * choice between two player lines, whose delegates build the follow-up lines. Accepting leads to
 * StartTrade or StartGoldUpgrade, while declining leads to a farewell, and the first-time variants
 * add an imp line before the choice. Unqualified helpers such as ShortSilence, HeroMovesTo and
 * RestoreCamera resolve through the static imports above.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs.Intro;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;
using StaticData.Dialogs.Intro;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace StaticData.Dialogs.UndefeatableChallenge
{
  /// <summary>
  /// Holds only static builders and stores nothing between calls, so every scenario lives in the
  /// DialogRepository passed to AddTo.
  /// </summary>
  public class TraderChallenge
  {
    /// <summary>
    /// Registers all sixteen challenge scenarios into repo, grouped by floor as regular trader,
    /// first-time trader, regular gold chest and first-time gold chest. The builders are private
    /// and called only from here, so a new scenario needs both a builder and a call in this method.
    /// </summary>
    public static void AddTo(DialogRepository repo)
    {
      // Second floor group, called in the same four-builder order as every other group.
      AddTrader2Floor(repo);
      AddFirstTimeTrader2Floor(repo);
      AddGoldChest2Floor(repo);
      AddFirstTimeGoldChest2Floor(repo);
      
      // Third floor group, following the same pattern as the second floor.
      AddTrader3Floor(repo);
      AddFirstTimeTrader3Floor(repo);
      AddGoldChest3Floor(repo);
      AddFirstTimeGoldChest3Floor(repo);
      
      // Fourth floor group.
      AddTrader4Floor(repo);
      AddFirstTimeTrader4Floor(repo);
      AddGoldChest4Floor(repo);
      AddFirstTimeGoldChest4Floor(repo);
      
      // Back stage group closes the registration, and each id used here appears only once in this
      // class.
      AddTraderBackStage(repo);
      AddFirstTimeTraderBackStage(repo);
      AddGoldChestBackStage(repo);
      AddFirstTimeGoldChestBackStage(repo);
    }

    /// <summary>
    /// Repeat-visit trader on the second floor, with one trader greeting followed by a two-way
    /// player choice. Neither choice passes ignoreUsed, unlike the repeat third and fourth floor
    /// trader scenarios.
    /// </summary>
    private static void AddTrader2Floor(DialogRepository repo)
    {
      // Throughout this class the trader and chest greetings use sound Custom1, their accepting
      // replies Custom2 and their farewells Custom3, while imp lines pass no sound at all.
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeTrader2Floor,
        ScenarioExtensions.Says("trader", "Anything to yer liking?", "hey", 0.5f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Show me what you have.", "lets_trade", () =>
          {
            // The accept branch puts the trader's reply first, then HeroMovesTo to unit position
            // 1, with StartTrade last in the array after the move. The delegate builds a fresh
            // array each time it is called.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "See for yerself...", "trader_response_y", 1f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nope.", "lets_not_trade", () =>
          {
            // The decline branch holds only the trader's farewell, with no movement or trade line.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "As ye wish.", "trader_response_bye", 0.9f, sound: Custom3)
            };
          })
        )
      );
    }

    /// <summary>
    /// First meeting with the trader on the second floor. The imp reacts, a ShortSilence separates
    /// that from the trader's reply, and then the same two-way choice follows, again without
    /// ignoreUsed.
    /// </summary>
    private static void AddFirstTimeTrader2Floor(DialogRepository repo)
    {
      // The imp line takes no sound argument, unlike the trader's line that follows.
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeTrader2Floor,
        ScenarioExtensions.Says("imp", "Wh..? How the literal fuck you've got <i>here</i>?", "1_how", 1.8f),
        ShortSilence,
        ScenarioExtensions.Says("trader", "Just followed the scent of gold, and it let me right to ye!", "1_gold_scent", 0.5f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Don't know, don't care, show me the goods.", "lets_trade", () =>
          {
            // Same accept sequence as the repeat second-floor scenario, with only the reply text
            // and key changed.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "Sure.", "2_trader_response_y", 0.5f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("I'm not interested right now.", "lets_not_trade", () =>
          {
            // A ShortSilence leads the farewell here, which the repeat second-floor decline branch
            // does not have.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Says("trader", "Sure, busy man.", "3_trader_response_bye", 1.1f, sound: Custom3)
            };
          })
        )
      );
    }

    /// <summary>
    /// First meeting with the chest on the second floor. The camera focuses on the chest before it
    /// speaks, and HeroMovesTo runs before the choice, so the hero moves whichever answer is
    /// picked.
    /// </summary>
    private static void AddFirstTimeGoldChest2Floor(DialogRepository repo)
    {
      // Each chest line in this class sits between Animates with 11 before it and Animates with 1
      // after it. When editing a line, keep the pair together so the matching switch back to 1 is
      // not lost.
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeGoldChest2Floor,
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "Hey, tin-head! Want to improve your things?", "1_hey", 2.1f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        HeroMovesTo(unitBasedPosition: 1, true),
        ShortSilence,
        ScenarioExtensions.Says("imp", "You're here too! Did you travel together with that trader or what?",  "1_trap", 2.2f),
        ShortSilence,
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "No, but I can hear the gold crying to be spent!", "1_dunno", 2.1f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Um... Okay, what's the cost?", "lets_upgrade", ignoreUsed: true, () =>
          {
            // The accept branch restores the camera before StartGoldUpgrade, undoing the
            // GetsCameraFocus from the opening, and places an UnskippableShortSilence between
            // them.
            return new DialogLine[]
            {
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Depends, shiny-head. Look.", "2_response_y1_look", 1.5f, sound: Custom2),
              ScenarioExtensions.Animates("laughingChest", 1, false),
              RestoreCamera,
              UnskippableShortSilence,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("No way in hell I'd trust a chest like you.", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch starts with a ShortSilence and ends on the chest's switch back to
            // animation 1.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Oh, c'mon, don't be such a wuss!", "5_response_bye", 1.5f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }

    /// <summary>
    /// Repeat chest on the second floor. Unlike its first-time version, the chest speaks before
    /// GetsCameraFocus, and no imp line appears.
    /// </summary>
    private static void AddGoldChest2Floor(DialogRepository repo)
    {
      // Both player choices set ignoreUsed: true, as in every chest scenario in this class.
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeGoldChest2Floor,
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "How 'bout some Casting, eh?", "1_hey", 1.5f, sound: Custom1),
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        HeroMovesTo(unitBasedPosition: 1, true),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Sure!", "lets_upgrade", ignoreUsed: true, () =>
          {
            // The accept branch runs the reply, the animation reset, RestoreCamera and
            // UnskippableShortSilence, with StartGoldUpgrade last.
            return new DialogLine[]
            {
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Coin well spent!", "2_response_y", 1f, sound: Custom2),
              ScenarioExtensions.Animates("laughingChest", 1, false),
              RestoreCamera,
              UnskippableShortSilence,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nope!", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch places a ShortSilence before the chest's animated farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Scrooge.", "3_response_bye", 0.5f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }
    
    /// <summary>
    /// Repeat trader on the third floor, where both choices set ignoreUsed: true.
    /// </summary>
    private static void AddTrader3Floor(DialogRepository repo)
    {
      // The greeting and reply keys here carry no numeric prefix, unlike those of the third floor
      // first-time scenario.
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeTrader3Floor,
        ScenarioExtensions.Says("trader", "Fancy anything?", "hey", 1.1f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("What's in stock?", "lets_trade", ignoreUsed: true, () =>
          {
            // HeroMovesTo follows the trader's reply and precedes StartTrade, as in every trade
            // branch here.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "See for yerself...", "response_y", 1f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_trade", ignoreUsed: true, () =>
          {
            // This branch is the farewell only, with no ShortSilence before it, unlike the fourth
            // floor and back stage trader declines.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "See ye.", "response_bye", 0.5f, sound: Custom3)
            };
          })
        )
      );
    }
    
    /// <summary>
    /// First-time trader on the third floor. The order is imp line, ShortSilence, trader reply,
    /// then the choice with ignoreUsed: true.
    /// </summary>
    private static void AddFirstTimeTrader3Floor(DialogRepository repo)
    {
      // The trader's reply to the imp still uses Custom1, the greeting sound.
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeTrader3Floor,
        ScenarioExtensions.Says("imp", "I swear to Dice if you got a teleport hidden somehwere, I want it!",  "1_teleport", 2f),
        ShortSilence,
        ScenarioExtensions.Says("trader", "No idea what ye'r babbling aboot.",  "1_wares", 1.9f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("What's in stock?", "lets_trade", ignoreUsed: true,  () =>
          {
            // This trade branch matches the repeat third-floor one except for its numbered key.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "See for yerself...", "2_response_y", 1f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("I'm not up for trading now.", "lets_not_trade", ignoreUsed: true, () =>
          {
            // A ShortSilence comes before the farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Says("trader", "See ye soon.", "3_response_bye", 1.1f, sound: Custom3)
            };
          })
        )
      );
    }

    /// <summary>
    /// First-time chest on the third floor. The chest greets before the camera focuses on it, then
    /// the hero moves, and the imp's question and the chest's answer both come before the choice.
    /// </summary>
    private static void AddFirstTimeGoldChest3Floor(DialogRepository repo)
    {
      // The chest's second line, keyed 2_making_coin, is the only chest line in this class without
      // a sound argument.
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeGoldChest3Floor,
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "How about more Casting in Gold, hmmm?", "1_hey", 1.9f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        HeroMovesTo(unitBasedPosition: 1, true),
        ShortSilence,
        ScenarioExtensions.Says("imp", "Hey, why are you helping us?",  "1_why", 1.9f),
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "A poor chest just trying to make some coin, can you blame it?", "2_making_coin", 2.5f),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Alright.", "lets_upgrade", ignoreUsed: true, () =>
          {
            // The accept branch runs the animated reply, RestoreCamera and
            // UnskippableShortSilence, then StartGoldUpgrade.
            return new DialogLine[]
            {
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Cha-ching!", "3_response_y", 1f, sound: Custom2),
              ScenarioExtensions.Animates("laughingChest", 1, false),
              RestoreCamera,
              UnskippableShortSilence,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Not interested.", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch runs a ShortSilence and then the animated farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Cheapskate.", "4_response_bye", 0.9f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }
    
    /// <summary>
    /// Repeat chest on the third floor, the shortest chest scenario here, made of a greeting,
    /// camera focus, hero move and the choice.
    /// </summary>
    private static void AddGoldChest3Floor(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeGoldChest3Floor,
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "Cast in Gold?", "1_hey", 0.5f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        HeroMovesTo(unitBasedPosition: 1, true),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Yup.", "lets_upgrade", ignoreUsed: true, () =>
          {
            // The accept branch has no chest reply and no silence, so StartGoldUpgrade follows
            // RestoreCamera directly.
            return new DialogLine[]
            {
              RestoreCamera,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch follows the same ShortSilence and animated farewell shape as the
            // other chest declines.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Cheapskate.", "2_response_bye", 1.5f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }
    
    /// <summary>
    /// Repeat trader on the fourth floor. It has the same shape as the third floor repeat, but with
    /// numbered keys and ignoreUsed: true.
    /// </summary>
    private static void AddTrader4Floor(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeTrader4Floor,
        ScenarioExtensions.Says("trader", "Fancy anything?", "1_hey", 0.5f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("What's in stock?", "lets_trade", ignoreUsed: true, () =>
          {
            // The trade branch runs the reply, the move to position 1, then StartTrade.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "See for yerself...", "2_response_y", 1f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_trade", ignoreUsed: true, () =>
          {
            // A ShortSilence precedes the farewell here, which the third floor repeat decline
            // omits.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Says("trader", "See ye.", "3_response_bye", 0.5f, sound: Custom3)
            };
          })
        )
      );
    }

    /// <summary>
    /// First-time trader on the fourth floor. Its two choices omit ignoreUsed, unlike the other
    /// third and fourth floor trader scenarios.
    /// </summary>
    private static void AddFirstTimeTrader4Floor(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeTrader4Floor,
        ScenarioExtensions.Says("imp", "No. Nope, I don't even want to know.", "1_dont_want", 1.8f),
        ShortSilence,
        ScenarioExtensions.Says("trader", "And I was just aboot to tell ye. Wanna see me goods?", "1_tell", 1.9f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Yeah.", "lets_trade",  () =>
          {
            // This trade branch has the shortest reply, followed by the move and StartTrade.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "'Ere.", "2_response_y", 0.5f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("No, maybe later.", "lets_not_trade", () =>
          {
            // A ShortSilence comes before the farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Says("trader", "Good luck!", "3_response_bye", 0.9f, sound: Custom3)
            };
          })
        )
      );
    }

    /// <summary>
    /// Repeat chest on the fourth floor, where the camera focus comes first, followed by the
    /// animated greeting and the hero move.
    /// </summary>
    private static void AddGoldChest4Floor(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeGoldChest4Floor,
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "Back for more?", "1_hey", 0.9f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        HeroMovesTo(unitBasedPosition: 1, true),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Yes. Just do your thing.", "lets_upgrade", ignoreUsed: true, () =>
          {
            // This accept branch uses UnskippableSilence rather than the UnskippableShortSilence
            // used by the other chest accepts, and it has no chest reply.
            return new DialogLine[]
            {
              RestoreCamera,
              UnskippableSilence,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch runs a ShortSilence and then the animated farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Scrooge.", "2_response_bye", 0.5f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }
    
    /// <summary>
    /// First-time chest on the fourth floor. The imp speaks first, the chest greets after a
    /// ShortSilence, and only then do the camera focus and hero move occur.
    /// </summary>
    private static void AddFirstTimeGoldChest4Floor(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeGoldChest4Floor,
        ScenarioExtensions.Says("imp", "They both keep somehow getting to such place. Soon I'll develop a complex.",   "1_complex", 2.1f),
        ShortSilence,
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "Whining does not suite you. Shiny-head, more Cast in Gold?", "1_hey", 1.9f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        HeroMovesTo(unitBasedPosition: 1, true),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Sure.", "lets_upgrade", ignoreUsed: true, () =>
          {
            // The accept branch runs RestoreCamera, UnskippableShortSilence and StartGoldUpgrade,
            // with no chest reply.
            return new DialogLine[]
            {
              RestoreCamera,
              UnskippableShortSilence,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch runs a ShortSilence and then the animated farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "You know where to find me, ehehe.", "2_response_bye", 1.5f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }
    
    /// <summary>
    /// Repeat trader on the back stage, whose two choices omit ignoreUsed.
    /// </summary>
    private static void AddTraderBackStage(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeTraderBackStage,
        ScenarioExtensions.Says("trader", "Fancy anything?", "1_hey", 0.5f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("What do you have?", "lets_trade", () =>
          {
            // The trade branch runs the reply, the move to position 1, then StartTrade.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "Take yer look...", "2_response_y", 1f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_trade", () =>
          {
            // The decline branch places a ShortSilence before the farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Says("trader", "See ye.", "3_response_bye", 0.5f, sound: Custom3)
            };
          })
        )
      );
    }

    /// <summary>
    /// First-time trader on the back stage. The order is imp line, ShortSilence, trader reply, then
    /// choices that set ignoreUsed: true.
    /// </summary>
    private static void AddFirstTimeTraderBackStage(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeTraderBackStage,
        ScenarioExtensions.Says("imp", "No, seriously, HOW? We've just went through so many monsters and Dice damned trials!",  "1_wtf", 2.9f),
        ShortSilence,
        ScenarioExtensions.Says("trader", "I've just been waiting for ye. Knew ye'd had some new gear to sell and buy.",  "1_hey", 2.5f, sound: Custom1),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("What's in stock?", "lets_trade", ignoreUsed: true, () =>
          {
            // This trade branch is identical to the fourth floor repeat scenario's, down to text,
            // key and sound.
            return new DialogLine[]
            {
              ScenarioExtensions.Says("trader", "See for yerself...", "2_response_y", 1f, sound: Custom2),
              HeroMovesTo(unitBasedPosition: 1, true),
              StartTrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_trade", ignoreUsed: true, () =>
          {
            // This farewell matches the back stage repeat decline line for line.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Says("trader", "See ye.", "3_response_bye", 0.5f, sound: Custom3)
            };
          })
        )
      );
    }

    /// <summary>
    /// Repeat chest on the back stage, with the animated greeting followed by camera focus and the
    /// hero move before the choice.
    /// </summary>
    private static void AddGoldChestBackStage(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeGoldChestBackStage,
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "A lil' Golden Cast?", "1_hey", 0.9f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        HeroMovesTo(unitBasedPosition: 1, true),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Sure.", "lets_upgrade", ignoreUsed: true, () =>
          {
            // The accept branch runs the animated reply, RestoreCamera and
            // UnskippableShortSilence, then StartGoldUpgrade.
            return new DialogLine[]
            {
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "At your service, hehe...", "2_response_y", 1.4f, sound: Custom2),
              ScenarioExtensions.Animates("laughingChest", 1, false),
              RestoreCamera,
              UnskippableShortSilence,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch runs a ShortSilence and then the animated farewell.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Stingy head.", "3_response_bye", 0.9f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }

    /// <summary>
    /// First-time chest on the back stage, ordered like the fourth floor first-time chest: imp
    /// line, ShortSilence, animated chest greeting, camera focus, hero move, then the choice.
    /// </summary>
    private static void AddFirstTimeGoldChestBackStage(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
        DialogScenarioId.ChallengeFirstTimeGoldChestBackStage,
        ScenarioExtensions.Says("imp", "What do you need gold for anyways?",   "1_why_need", 1.7f),
        ShortSilence,
        ScenarioExtensions.Animates("laughingChest", 11, false),
        ScenarioExtensions.Says("laughingChest", "None of your business! Get a Cast and skedaddle!", "1_none_business", 1.8f, sound: Custom1),
        ScenarioExtensions.Animates("laughingChest", 1, false),
        ScenarioExtensions.GetsCameraFocus("laughingChest"),
        HeroMovesTo(unitBasedPosition: 1, true),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Sheesh, sure.", "lets_upgrade", ignoreUsed: true, () =>
          {
            // The accept branch goes straight to RestoreCamera, UnskippableShortSilence and
            // StartGoldUpgrade, with no chest reply.
            return new DialogLine[]
            {
              RestoreCamera,
              UnskippableShortSilence,
              StartGoldUpgrade
            };
          }),
          ScenarioExtensions.ToPlayerLine("Nah, not now.", "lets_not_upgrade", ignoreUsed: true, () =>
          {
            // The decline branch runs a ShortSilence and then the chest's animated farewell, the
            // last dialog line this class registers.
            return new DialogLine[]
            {
              ShortSilence,
              ScenarioExtensions.Animates("laughingChest", 11, false),
              ScenarioExtensions.Says("laughingChest", "Greedy tin-head.", "2_response_bye", 1.1f, sound: Custom3),
              ScenarioExtensions.Animates("laughingChest", 1, false)
            };
          })
        )
      );
    }
  }
}
