/*
 * Registers the chemical-mixing puzzle as a staged dialog scenario. Scenario branches are listed
 * in order: a solved puzzle ends at once, and a first visit plays the imp's intro and recipe
 * reading. Otherwise the player gets a looping menu that offers each ingredient not yet added.
 * Ingredients are recorded in the player's ChemicalPuzzle knowledge. Once all are in, a shake
 * option either pays out or resets the flask. All branches read and write that one knowledge
 * object through the Chemicals property.
 */
using CodeBase.Data.Knowledge.Dungeons;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;


namespace Assets.CodeBase.StaticData.Dialogs.MidgetCaves
{
  /// <summary>
  /// Holds only static members. AddTo must run against a repository before
  /// DialogScenarioId.ChemicalPuzzle can be played.
  /// </summary>
  public class LabPuzzle {

    /// <summary>
    /// Expression-bodied, so every access walks the Player knowledge chain again instead of caching
    /// the object. Lambdas that use it see whatever puzzle state exists when they run.
    /// </summary>
    private static ChemicalPuzzle Chemicals => Player.Knowledge.Dialogs.MidgetCaves.ChemicalPuzzle;

    /// <summary>
    /// Builds the whole scenario tree in one call. It adds no state of its own; all progress lives
    /// in player knowledge.
    /// </summary>
    public static void AddTo(DialogRepository repo) {
      // Each condition wraps a lambda, so it reads Chemicals when it is evaluated rather than once
      // here. The "Wasn't added" entries hide an ingredient once it is in the flask, so each one
      // can be chosen at most once per attempt. Chemicals.Reset in the failure branch makes all
      // five selectable again.
      var If = new
      {
        Solved = Condition(() => Chemicals.IsSolved),
        AllInFlask = Condition(() => Chemicals.AllAreIn()),
        LesserBloodWasntAdded = Condition(() => !Chemicals.Contains(Ingredients.LesserBlood)),
        CoagulantWasntAdded = Condition(() => !Chemicals.Contains(Ingredients.Coagulant)),
        BrownMucusWasntAdded = Condition(() => !Chemicals.Contains(Ingredients.BrownMucus)),
        CradiumDustWasntAdded = Condition(() => !Chemicals.Contains(Ingredients.CradiumDust)),
        ZarnerMilkWasntAdded = Condition(() => !Chemicals.Contains(Ingredients.ZarnerMilk)),
        NoteDiscoveredFirstTime = Condition(() => !Player.Knowledge.Dialogs.MidgetCaves.ChemicalPuzzleNoteSeen)
      };

      // Solved is listed before NoteDiscoveredFirstTime, so a finished puzzle skips the intro even
      // if the note flag were unset. The intro sets ChemicalPuzzleNoteSeen as its last step, so it
      // plays once. Every menu branch except quit and success ends with MoveTo(1), matching the 1
      // given to SaysOneOfWithLoop. On success, the achievement update, chest opening and item
      // grant sit inside If.Solved, which is checked after shaking. On failure, the flask is reset
      // before the imp speaks, so the retry starts empty.
      repo.AddStageDialogScenario(DialogScenarioId.ChemicalPuzzle,
        If.Solved.Then(() => new[]
        {
          "imp".Says("We're done with this chemical puzzle.", "done_puzzle", 1.5f),
          ForceEnd
        }),
        If.NoteDiscoveredFirstTime.Then(() => new[]
        {
          ImpSquints(),
          "imp".Says("Ooooh! A recipe! I love those!", "love_recipes", 2f),
          ShortSilence,

          ImpOu(),
          "imp".Says("Oh. Ugh. Nevermind, absolutely hate it.", "hate_recipes", 3f),
          ShortSilence,

          ImpDisagrees(),
          "imp".Says("Who even wrights like this..?", "who_did_this", 1.2f),
          ShortSilence,
          "imp".Says("I mean...", "i_mean", 0.7f),
          ShortSilence,
          "imp".Says("I'll read it out loud, but mixing is on you.", "out_loud", 2.1f),
          ShortSilence,

          ImpSquints(),
          "imp".Says("See for yourself, why I'm not happy about it.", "why_not_happy", 1.8f),
          ShortSilence,

          Insert(RecipeRules),
          "imp".Says("Here we go!", "here_we_go", 1.2f),
          Knowledge(x => x.Dialogs.MidgetCaves.ChemicalPuzzleNoteSeen = true)
        }),
        "player".SaysOneOfWithLoop(1, () => new[]
        {
          If.CoagulantWasntAdded.Then(() => "Coagulant".ToPlayerLine("coagulant", () => new[]
          {
            Knowledge(x => Chemicals.Add(Ingredients.Coagulant)),
            MoveTo(1)
          })),

          If.LesserBloodWasntAdded.Then(() => "Lesser Blood".ToPlayerLine("lesser_blood", () => new[]
          {
            Knowledge(x => Chemicals.Add(Ingredients.LesserBlood)),
            MoveTo(1)
          })),

          If.BrownMucusWasntAdded.Then(() => "Brown Mucus".ToPlayerLine("brown_mucus", () => new[]
          {
            Knowledge(x => Chemicals.Add(Ingredients.BrownMucus)),
            MoveTo(1)
          })),

          If.CradiumDustWasntAdded.Then(() => "Cradium Dust".ToPlayerLine("cradium_dust", () => new[]
          {
            Knowledge(x => Chemicals.Add(Ingredients.CradiumDust)),
            MoveTo(1)
          })),

          If.ZarnerMilkWasntAdded.Then(() => "Zarner's milk".ToPlayerLine("milk", () => new[]
          {
            Knowledge(x => Chemicals.Add(Ingredients.ZarnerMilk)),
            MoveTo(1)
          })),

          If.AllInFlask.Then(() => "Shake flask and see what happens".ToPlayerLine("shake_flask", () => new[]
          {
            ShortSilence,
            If.Solved.Then(() => new[]
            {
              Execute(_ => Entitas.CreateEntity.AsAchievementUpdate(AchievementTypeId.SolvedAlchemyPuzzle, 1)),
              "chemicalStand".Says("Pshhhh...", "psh", 3f),
              ShortSilence,

              ImpOu(),
              "imp".Says("Woah! I think it's done, whatever that is!", "ready", 2f),
              ShortSilence,

              ImpHandshakes(),
              "imp".Says("Glad we don't have to drink it and step into the fire.", "joke", 2f),
              ShortSilence,
              "rewardChest".Opens(),
              "chemicalStand".Gives(ItemPrototypeId.TaintedBloodExtract)
            }).Else(() => new[]
            {
              Knowledge(_ => Chemicals.Reset()),
              "chemicalStand".Says("*Nothing happens*", "nada", 3f, false),
              ShortSilence,

              ImpDisagrees(),
              "imp".Says("Not this time, pal.", "didnt_work", 2f),
              ShortSilence,

              "imp".Says("Still we got plenty of everything here. Why don't you try again?", "try_again", 3f),
              ShortSilence,
              MoveTo(1)
            })
          })),

          "Read the recipe once again, please.".ToPlayerLine("repeat", () => new[]
          {
            Insert(RecipeRules),
            ShortSilence,
            MoveTo(1)
          }),

          "Enough, I'm done with these stupid chemicals.".ToPlayerLine("quit", () => new[]
          {
            ForceEnd
          })
        }));
    }

    /// <summary>
    /// Returns a new array on each call. It is passed as a method group to Insert both in the
    /// first-visit intro and in the "repeat" option, so the two readings stay identical.
    /// </summary>
    private static DialogLine[] RecipeRules() => new[]
    {
      "imp".Says("Ahem... so:", "ahem", 2f),
      ShortSilence,

      ImpSquints(),
      "imp".Says("Zarner's milk should be added as fast as possible, but not to a an empty vial.", "milk_condition", 5f),
      ShortSilence,

      "imp".Says("Cradium Dust needs to be added when the Blood is already coagulated.", "dust_condition", 5f),
      ShortSilence,

      "imp".Says("Add Mucus right before the Cradium Dust.", "mucus_condition", 5f),
      ShortSilence,

      ImpSquints(),
      "imp".Says("Adding Coagulant makes sense only when the Lesser Blood is already in.", "coagulant_condition", 5f),
      ShortSilence,

      "imp".Says("Beware: Brown Mucus spoils the Milk if added immediately on top of it.", "beware_condition", 5f)
    };
  }
}
