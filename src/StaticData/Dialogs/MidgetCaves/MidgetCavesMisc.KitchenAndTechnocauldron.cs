/*
 * Registers the stage dialog scenarios for the cave corridors, the kitchen, the dying survivor,
 * the searching berserk, the tough pot and the technocauldron with a DialogRepository, each under
 * its own DialogScenarioId. Each method builds conditions as lambdas that read PlayerChoices or
 * the player's items when they run, not when the scenario is registered. Conditional line groups
 * are wrapped with Then and handed to AddStageDialogScenario alongside plain lines. The kitchen
 * and technocauldron scenes record a choice through Knowledge at the end of their first-visit
 * group, which turns that group's own condition false afterwards. Both of those scenes finish with
 * a looping player choice built by a fresh MidgetCavesMisc instance.
 */
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using Data.Knowledge;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        /// <summary>
        /// Builds the "where is everyone" corridor scene. It has one conditional group, keyed on
        /// Choice.BerserksOvercharged, followed by the imp's default lines.
        /// </summary>
        private static void AddCavesCorridorWhereIsEveryone(DialogRepository repo)
        {
            // The anonymous object only names the condition. Its lambda checks PlayerChoices each
            // time the condition is tested, so a choice made after registration still counts.
            var whenOverchargedBerserks = new
            {
                BerserksOvercharged = Condition(() => PlayerChoices.Contain(Choice.BerserksOvercharged))
            };

            // Then takes a lambda, so the line array is built when the group is requested rather
            // than here. The group ends with ForceEnd after the imp's confused lines.
            var everyoneIsGone = whenOverchargedBerserks.BerserksOvercharged.Then(() => new []
            {
                "imp".Says("Huh?", "huh", 0.7f),
                ShortSilence,
                "imp".Says("Where the fuck is everyone?", "wtf", 1.7f),
                ShortSilence,
                ForceEnd
            });
            
            // The conditional group is passed before the default lines, so it sits first in the
            // scenario's sequence.
            repo.AddStageDialogScenario(DialogScenarioId.CavesCorridorWhereIsEveryone, everyoneIsGone, 
                "imp".Says("Come on! Glory awaits!", "glory", 1.2f),
                ShortSilence,
                "imp".Says("...and gore.", "and_gore", 0.8f),
                ShortSilence,
                "imp".Says("Definitely, definitely gore.", "def_gore", 1.2f)
            );
        }

        /// <summary>
        /// Same layout as the corridor scene above, for the "almost there" corridor. The condition
        /// object is declared again locally rather than shared between the two methods.
        /// </summary>
        private static void AddCavesCorridorAlmost(DialogRepository repo)
        {
            // Holds the same BerserksOvercharged check as the previous method. Each call to
            // Condition wraps its own lambda.
            var whenOverchargedBerserks = new
            {
                BerserksOvercharged = Condition(() => PlayerChoices.Contain(Choice.BerserksOvercharged))
            };

            // A single imp line followed by ForceEnd, used when the berserks have already been
            // overcharged.
            var everythingWentSilent = whenOverchargedBerserks.BerserksOvercharged.Then(() => new []
            {
                "imp".Says("I don't like how quiet it is.", "dont_like_quiet", 1.5f),
                ForceEnd
            });
            
            // The default lines end with ShortSilence and have no ForceEnd.
            repo.AddStageDialogScenario(DialogScenarioId.CavesCorridorAlmost, everythingWentSilent, 
                "imp".Says("Hey, it's almost over!", "almost_over", 1.2f),
                ShortSilence,
                "imp".Says("One more push and we're in the heart of the lair!", "one_more", 2.2f),
                ShortSilence
            );
        }

        /// <summary>
        /// Builds the kitchen cauldron scene in three parts: a first-visit intro, a long
        /// explanation given only while the player carries StinkyPowder, and a looping player
        /// choice.
        /// </summary>
        private static void AddKitchenPoisoning(DialogRepository repo)
        {
            // PlayerHasRagePowder and PlayerDoesNotHaveRagePowder are exact complements over
            // Player.Inventory, so exactly one of them holds at any moment.
            // CouldronsFoundFirstTime stays true until Choice.KitchenCauldronFound appears in
            // PlayerChoices.
            var If = new
            {
                PlayerHasRagePowder = Condition(() => Player.Inventory.Contains(ItemPrototypeId.StinkyPowder)),
                PlayerDoesNotHaveRagePowder = Condition(() => !Player.Inventory.Contains(ItemPrototypeId.StinkyPowder)),
                BerserksOvercharged = Condition(() => PlayerChoices.Contain(Choice.BerserksOvercharged)),
                CouldronsFoundFirstTime = Condition(() => !PlayerChoices.Contain(Choice.KitchenCauldronFound))
            };

            // The intro group's last line adds KitchenCauldronFound through Knowledge, which makes
            // CouldronsFoundFirstTime false on later visits. The powder group has no such marker,
            // so it depends only on the inventory. A player who arrives with the powder on the
            // first visit meets both conditions true. The final entry passes three conditions into
            // SabotageOrDoneOrSearch, and the lambda creates a new MidgetCavesMisc each time it
            // runs.
            repo.AddStageDialogScenario(DialogScenarioId.KitchenPoisoning,
                If.CouldronsFoundFirstTime.Then( () => new DialogLine[]
                {
                    ImpSquints(false),
                    "imp".Says("So this is where they prepare food..?", "food_place", 4f),
                    ShortSilence,
                    "imp".Says("I'm seeing a perfect opportunity for a good ol' kitchen sabotage!", "kitchen_sabotage", 5f),
                    ShortSilence,
                    Knowledge(x => x.Choices.MidgetCaves.Add(Choice.KitchenCauldronFound))
                }),
                If.PlayerHasRagePowder.Then( () => new DialogLine[]
                {
                    "imp".Says("I bet this powder here is what that junkie was looking for.", "i_powder", 5f),
                    ShortSilence,
                    "imp".Says("I'm not sure what is it exactly,", "i_not_sure", 2.5f),
                    ShortSilence,
                    "imp".Says("but I smell something familiar in it...", "i_familiar", 3f),
                    ShortSilence,
                    "imp".Says("Let me...", "i_lemme", 1.3f),
                    ImpInteracts(true),
                    "soundPowderPut".PlaysAudio(),
                    "imp".Says("Sniff...", "i_sniif", 1f),
                    ShortSilence,
                    ImpOu(false),
                    "imp".Shouts("HOLY DICE!!!", "i_holyfuck", 1f),
                    ShortSilence,
                    "imp".Shouts("SON OF A..!", "i_sonuvabitch", 0.9f),
                    ImpOu(false),
                    "imp".Says("Gha... fuck... blrgh!", "i_fuck", 1.2f),
                    ShortSilence,
                    ImpOu(true),
                    ImpOu(true),
                    "imp".Says("Bloody hell...", "i_bloody_hell", 1.1f),
                    ShortSilence,
                    "imp".Says("My apologies...", "i_sorry", 1f),
                    ShortSilence,
                    "imp".Says("This is EXTREMELY concentrated!", "i_concentrated", 1.9f),
                    ShortSilence,
                    "imp".Says("Uh... You heard of garrokratz?", "i_garrokratz", 5f),
                    ShortSilence,
                    "imp".Says("No? Well, it's quite a rare plant that pretty much makes people go wild.", "i_enraging_effect", 5f),
                    ShortSilence,
                    "imp".Says("But usually one needs to eat a lot of its leaves to get that effect.", "i_a_lot_to_eat", 5f),
                    ShortSilence,
                    "imp".Says("Waaaaait...", "i_wait", 1.4f),
                    UnskippableSilence,
                    "imp".Says("We've come across that exact smell not too long ago.", "i_recently", 2f),
                    ShortSilence,
                    "imp".Says("I'm sure now, this same crap was used to enrage those wretched circus creatures.", "i_back_in_circus", 7f),
                    ShortSilence,
                    "imp".Says("And those guys in pelts are definitely addicted to it.", "i_addicts", 5f),
                    ShortSilence,
                    ImpSquints(true),
                    "imp".Says("What if... we increase their daily dose a little, eh?", "i_increase_dose", 4f),
                    ShortSilence
                }),
                "player".SaysOneOfWithLoop(1, () => new MidgetCavesMisc().SabotageOrDoneOrSearch(If.PlayerHasRagePowder, If.BerserksOvercharged, If.PlayerDoesNotHaveRagePowder))
            );
        }
        
        /// <summary>
        /// A fixed sequence with no conditions. The survivor enters animation state 1, the camera
        /// is focused on "cameraFocus", four short lines are spoken, and then the survivor dies.
        /// </summary>
        private static void AddBloodBathSurvivor(DialogRepository repo)
        {
            // RestoreCamera comes before ReleaseHeroMovement, so control returns only after the
            // camera is back. The imp's closing remark plays after movement is released.
            repo.AddStageDialogScenario(DialogScenarioId.BloodBathSurvivor,
                "survivor".EntersAnimationState(1),
                ShortSilence,
                ShortSilence,
                "cameraFocus".GetsCameraFocus(),
                Silence,
                "survivor".Says("Stupid...", "stupid", 1.5f),
                ShortSilence,
                "survivor".Says("berserk...", "berserk", 1.5f),
                ShortSilence,
                "survivor".Says("idea...", "idea", 1.5f),
                ShortSilence,
                "survivor".Says("Ugh...", "groan", 1.5f),
                ShortSilence,
                "survivor".Dies(false),
                ShortSilence,
                RestoreCamera,
                ShortSilence,
                ImpOu(false),
                ReleaseHeroMovement,
                "imp".Says("That... exceeded my expectations.", "exceeds", 2f),
                ShortSilence
            );
        }

        /// <summary>
        /// The berserk turns away from the player while the hero is moved forward for 1.75, then
        /// turns back to the player and shouts.
        /// </summary>
        private static void AddSearchingBerserk(DialogRepository repo)
        {
            // RestoreCamera runs before BecomesHostile(false), so the camera is back on the player
            // when the berserk turns hostile.
            repo.AddStageDialogScenario(DialogScenarioId.SearchingBerserk,
                "berserk".Turns(FromPlayer),
                HeroMovesForwardFor(1.75f),
                "berserk".GetsCameraFocus(),
                ShortSilence,
                "berserk".Says("Where?.. WHERE?!", "where", 1.4f),
                ShortSilence,
                "berserk".Says("Has to be here!", "has_to_be", 1.8f),
                ShortSilence,
                "berserk".Says("Where did that little pig hide you?..", "where_pig", 2.7f),
                ShortSilence,
                "berserk".Turns(ToPlayer),
                "berserk".Shouts("GRAARGH!", "roar", 0.5f),
                ShortSilence,
                "berserk".Says("BACK OFF, it's mine!", "mine", 2.1f),
                ShortSilence,
                RestoreCamera,
                "berserk".BecomesHostile(false)
            );
        }
        
        /// <summary>
        /// Registered under DialogScenarioId.ToughPot. The unseen "somebody" line and the imp's
        /// reply have no silence between them, and the scene ends on another "somebody" line.
        /// </summary>
        private static void AddToughPotDestroy(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.ToughPot,
                "somebody".Says("Why?..", "why", 3f),
                "imp".Says("Huh...", "huh", 0.8f),
                ShortSilence,
                ImpSquints(false),
                "imp".Says("Show yourself!", "show_yourself", 1.5f),
                ShortSilence,
                "somebody".Says("...", "silence", 1.5f)
            );
        }

        /// <summary>
        /// The item checks here go through PlayerHas rather than Player.Inventory.Contains as in
        /// the kitchen scene. CouldronFoundFirstTime depends on Choice.CauldronFound, which is a
        /// different choice from the kitchen's KitchenCauldronFound.
        /// </summary>
        private static void AddTechnocauldron(DialogRepository repo)
        {
            // MachineWasPlaced, TaintedBloodWasPlaced and RagePowderWasPlaced are not used by the scenario below.
            var If = new
            {
                PlayerHasMachinePart = Condition(() => PlayerHas(ItemPrototypeId.TheMachinePart)),
                PlayerHasTaintedExtract = Condition(() => PlayerHas(ItemPrototypeId.TaintedBloodExtract)),
                PlayerHasRagePowder = Condition(() => PlayerHas(ItemPrototypeId.StinkyPowder)),
                MachineWasPlaced = Condition(() => PlayerChoices.Contain(Choice.MachinePartInTechnocauldron)),
                TaintedBloodWasPlaced = Condition(() => PlayerChoices.Contain(Choice.BloodInTechnocauldron)),
                RagePowderWasPlaced = Condition(() => PlayerChoices.Contain(Choice.RagePowderInTechnocauldron)),
                CouldronFoundFirstTime = Condition(() => !PlayerChoices.Contain(Choice.CauldronFound))
            };

            
            // The two cauldron bubbling lines come before everything else and carry no condition.
            // The intro group records CauldronFound with AddUnique, so repeating the group cannot
            // store the choice twice. Only the three possession checks are passed to
            // CauldronOrValveOrExit, which a new MidgetCavesMisc instance builds each time the
            // lambda runs.
            repo.AddStageDialogScenario(DialogScenarioId.Technocauldron,
                "cauldron".Says("BULB...", "bulb", 1f),
                "cauldron".Says("..blurlb...", "bulb_2", 1f),
                If.CouldronFoundFirstTime.Then(() => new []
                {
                    ImpSquints(false),
                    "imp".Says("That's interesting...", "intro_interesting", 2f),
                    ShortSilence,
                    "imp".Says("How about we put something in there and see what happens?", "intro_put_smth", 2f),
                    ShortSilence,
                    "imp".Says("But if we are doing it, make sure you've got all the ingredients.", "intro_checklist", 3.5f),
                    Knowledge(x => x.Choices.MidgetCaves.AddUnique(Choice.CauldronFound))
                }),
                "player".SaysOneOfWithLoop(1, () => new MidgetCavesMisc().CauldronOrValveOrExit(If.PlayerHasMachinePart, If.PlayerHasTaintedExtract, If.PlayerHasRagePowder))
            );
        }
    }
}
