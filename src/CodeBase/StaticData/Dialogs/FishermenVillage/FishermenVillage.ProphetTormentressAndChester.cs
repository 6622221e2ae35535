/*
 * Registers five stage dialog scenarios for the fishermen village: the mad prophet's sermon, the
 * tormentress's intro, her meeting with the hero, her clash with the witch hunter, and the
 * laughing chest. Each method passes DialogRepository.AddStageDialogScenario a scenario id and an
 * ordered list of steps. The steps mix spoken lines, silences, camera focus, animation commands
 * and direct actions on scene objects. Branches are built from Condition over lambdas that read
 * Player.Knowledge or the player's items, and branch bodies are also passed as lambdas. The
 * methods share no fields of their own; each only fills the repository it is given.
 */
using Assets.CodeBase.StaticData.Dialogs;
using UnityEngine;
using CodeBase.Data;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Gameplay.Dialogs.StageDialogs;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using CodeBase.Gameplay.DropSystem;
using Assets.CodeBase.StaticData.Characters.Marcus;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
    public partial class FishermenVillage
    {
        /// <summary>
        /// Builds the prophet scenario from two gated branches. A player who has seen the intro but
        /// has not taken the sailor quest matches neither condition, so that run gets lines from
        /// neither branch.
        /// </summary>
        private static void AddFisherTownMadProphet(DialogRepository repo)
        {
            // The two conditions exclude each other because one needs MadProphetSeen to be false
            // and the other needs it true. The second one also needs SailorSaviourQuestTaken.
            var (introNotSeen, introSeenQuestTaken) = (
                Condition(() => !Player.Knowledge.Dialogs.FishermenTown.MadProphetSeen),
                Condition(() => Player.Knowledge.Dialogs.FishermenTown.MadProphetSeen && Player.Knowledge.Dialogs.FishermenTown.SailorSaviourQuestTaken));

            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownMadProphet,
                introNotSeen.Then(
                    () => new[] {
                        Knowledge(x => x.Dialogs.FishermenTown.MadProphetSeen = true),
                        "madProphet".Says("...Welcomed be Her soothing embrace! Deep dark down She rests in slumber!", "intro_1", 2.8f),
                        ShortSilence,
                        "madProphet".Says("Praised be Her gifts to us!", "intro_2", 2.5f, false),
                        "imp".Says("I mean, this place does look apocalyptic.", "intro_1", 2.2f),
                        ShortSilence,
                        "madProphet".Says("Praised be her awakening, for she erases the neverending dream that lasted a mere moment!", "intro_3", 2.8f, false),
                        "imp".Says("No wonder there's THE END IS NIGH dude.", "intro_2", 2.2f),
                        ShortSilence,
                        "player".SaysOneOf(
                            "Lore.".ToPlayerLine("lore", () => new DialogLine[]{
                                "madProphet".Says("Where to find Verzilla's Heart", term: "lore_1", seconds: 2.6f), 
                                ShortSilence, 
                                DialogRepository.ForceEnd    
                            }),
                            "I don't have time for this.".ToPlayerLine("skip", () => new DialogLine[]{ 
                                ShortSilence,
                                DialogRepository.ForceEnd 
                            })
                        ) 
                    }
                ),
                introSeenQuestTaken.Then(
                    () => new[] { 
                        "madProphet".Says("...Welcomed be Her soothing embrace! Deep dark down She rests in slumber!", "intro_1", 2.8f),
                        ShortSilence,
                        "madProphet".Says("Praised be Her gifts to us!", "intro_2", 2.5f, false),
                        "imp".Says("I mean, this place does look apocalyptic.", "intro_1", 2.2f),
                        ShortSilence,
                        "madProphet".Says("Praised be her awakening, for she erases the neverending dream that lasted a mere moment!", "intro_3", 2.8f, false),
                        "imp".Says("No wonder there's THE END IS NIGH dude.", "intro_2", 2.2f),
                        ShortSilence,
                        "player".SaysOneOf(
                            "Lore.".ToPlayerLine("lore", () => new DialogLine[]{
                                "madProphet".Says("Where to find Verzilla's Heart", term: "lore_1", seconds: 2.6f), 
                                ShortSilence, 
                                DialogRepository.ForceEnd    
                            }),
                            "Bring him to OldSailor.".ToPlayerLine("quest_1", () => new DialogLine[]{        
                                ShortSilence, 
                                DialogRepository.ProgressSaves,
                                DialogRepository.ForceEnd 
                            }),
                            "I don't have time for this.".ToPlayerLine("skip", () => new DialogLine[]{ 
                                ShortSilence,
                                DialogRepository.ForceEnd 
                            })
                        ) 
                    }
                ));
        }

        /// <summary>
        /// Builds a linear cutscene with no branches. The camera is moved to the tormentress at the
        /// start and handed back by RestoreCamera just before the final silence.
        /// </summary>
        private static void AddTormentressIntro(DialogRepository repo)
        {
            // The tormentress enters animation state 1 and leaves it again just before "USELESS
            // TRASH.", with Animates(…, 3, true) played between. She then enters state 3 for the
            // closing threat. Two UnskippableShortSilence steps in a row follow the camera focus,
            // giving a doubled pause before the imp's first line.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownTormentressIntro,
                ScenarioExtensions.EntersAnimationState("tormentress", 1),
                UnskippableShortSilence,
                ScenarioExtensions.GetsCameraFocus("tormentress"),
                UnskippableShortSilence,
                UnskippableShortSilence,
                "imp".Says("Kinky. Not judging tho.", "intro_1", 2.1f, false),

                "tormentress".Says("<shakeall a=0.15>WHERE IS HE?</shakeall>", "lore_1", 1.8f),
                ShortSilence,
                "villager".Says("Khhh... Please...", "plead_1", 1.1f),

                ScenarioExtensions.Animates("tormentress", 3, true),
                "tormentress".Says("<shakeall a=0.15>HE STOLE MY HEART! THE FUCKER STOLE MY HEART!!!</shakeall>", "lore_2", 2.3f),
                ShortSilence,
                "villager".Says("I don't know anything! Ple...", "plead_1", 1.1f),

                ScenarioExtensions.ExitsAnimationState("tormentress", 1),
                "tormentress".Says("<shakeall a=0.15>USELESS TRASH.</shakeall>", "lore_3", 1.6f, false),

                ScenarioExtensions.EntersAnimationState("tormentress", 3),
                "tormentress".Says("<shakeall a=0.15>HE SHALL PAY FOR WHAT HE HAD DONE.</shakeall>", "lore_4", 2.3f),
                UnskippableShortSilence,
                DialogRepository.RestoreCamera,
                ShortSilence
                );
        }

        /// <summary>
        /// Scripts the witch hunter confronting the tormentress. Both characters are deactivated
        /// permanently by the end: the tormentress in the middle of the scene, and the witch hunter
        /// last, after the camera is restored and half a second of silence.
        /// </summary>
        private static void AddFisherTownTormentressVsWitchHunter(DialogRepository repo)
        {
            // The Executes step looks up ShootDialogBehaviour on the tormentress object and calls
            // Shoot. That object must carry the component, or GetComponent returns null and the
            // call throws. There are 0.2 s between the shot and the witch hunter's animation 1,
            // then 2.5 s before the next line. The tormentress then plays animation 2, waits 0.3 s
            // and is deactivated, and 1 s passes before "Run while you can!".
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownTormentressVsWitchHunter,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ShortSilence,

                "witchHunter".Says("Lands plundered, villages in ruin, lives perished...", "intro_1", 2.1f),
                ShortSilence,
                "witchHunter".Says("You've stirred quite a shitstorm.", "intro_2", 1.7f),
                ShortSilence,
                "tormentress".Says("You know nothing, witch hunter.", "intro_1", 1.7f),
                ShortSilence,

                ScenarioExtensions.Executes("tormentress", x => x.GetComponent<ShootDialogBehaviour>().Shoot()),
                UnskippableSilenceFor(0.2f),
                ScenarioExtensions.Animates("witchHunter", 1, false),
                UnskippableSilenceFor(2.5f),

                "tormentress".Says("I'd stay and dance with you, pretty face...", "intro_2", 1.9f),
                ShortSilence,
                "tormentress".Says("But I have <i>someone</i> I need to finish first.", "intro_3", 2.2f),
                ShortSilence,

                ScenarioExtensions.Animates("tormentress", 2, false),
                UnskippableSilenceFor(0.3f),
                ScenarioExtensions.DeactivatesPermanently("tormentress"),

                UnskippableSilenceFor(1f),
                "witchHunter".Says("Run while you can!", "run", 1.1f),
                ShortSilence,

                DialogRepository.RestoreCamera,
                SilenceFor(.5f),
                ScenarioExtensions.DeactivatesPermanently("witchHunter")
                );
        }

        /// <summary>
        /// Builds the laughing chest scenario. Two opening branches, declined and then finished,
        /// each end with ForceEnd, and declined is listed first. After them come the camera focus
        /// and HeroMovesTo(1). Then either the first-meeting branch or the repeat branch follows,
        /// chosen by ChesterIntroSeen.
        /// </summary>
        private static void AddFisherTownChesterIntro(DialogRepository repo)
        {
            // Ten conditions are built in one tuple. The four heart conditions split on whether
            // the player holds TormentressHeart and FirstHeroBrotherHeart, covering all four
            // combinations: only the tormentress heart, only the brother's, both, or neither.
            // ChesterDeclined is looked up with Contains in
            // Player.Knowledge.Choices.FishermanTown, while the other flags are booleans under
            // Dialogs.FishermenTown.
            var (declined, notFirstTime, finished, firstTime, introNotSeen, introSeen, gaveHeart, gaveHero2Heart, gaveBothHearts, gaveNothing) = (
                Condition(() => Player.Knowledge.Choices.FishermanTown.Contains(global::CodeBase.Data.Knowledge.Choice.ChesterDeclined)),
                Condition(() => !Player.Knowledge.Dialogs.FishermenTown.ChesterFirstTime),
                Condition(() => Player.Knowledge.Dialogs.FishermenTown.ChesterFinished),
                Condition(() => Player.Knowledge.Dialogs.FishermenTown.ChesterFirstTime),

                Condition(() => !Player.Knowledge.Dialogs.FishermenTown.ChesterIntroSeen),
                Condition(() => Player.Knowledge.Dialogs.FishermenTown.ChesterIntroSeen),

                Condition(() => PlayerHas(ItemPrototypeId.TormentressHeart) && !PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart)),
                Condition(() => PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart) && !PlayerHas(ItemPrototypeId.TormentressHeart)),
                Condition(() => PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart) && PlayerHas(ItemPrototypeId.TormentressHeart)),
                Condition(() => !PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart) && !PlayerHas(ItemPrototypeId.TormentressHeart)));

            // In the first-meeting branch, the nested Then/Else chain picks one heart outcome. For
            // example, a player holding both hearts loses FirstHeroBrotherHeart, waits 0.4 s, then
            // loses TormentressHeart, followed by an unskippable pause. The final Else, with
            // animation 12, the "kicked the can" line and its own ForceEnd, is reached only when
            // none of the four heart conditions holds. After the chain the player tumbles and the
            // chest mocks them. gaveBothHearts is then consulted again: if it holds, the chest
            // plays animation 16, SetsChesterState(Chester3) runs and the scene ends. Otherwise
            // the chest plays animation 1, says the blowfish line and ends. The introSeen branch
            // only plays a short refusal.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownChesterIntro,
                declined.Then(
                    () => new[] {
                        ScenarioExtensions.Animates("laughingChest", 2),
                        "laughingChest".Says("You, Heroes, are always like this!", "1_fuck_off", 1.8f),
                        ShortSilence,
                        "laughingChest".Says("So go give yourself a fuck and die!", "2_fuck_off", 1.8f),
                        DialogRepository.ForceEnd
                    }
                ),

                finished.Then(
                    () => new[] {
                        ScenarioExtensions.Animates("laughingChest", 14),
                        "laughingChest".Says("You've done your heroic part, now piss off.", "2_none_business", 1.8f),
                        DialogRepository.ForceEnd
                    }
                ),

                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                DialogRepository.HeroMovesTo(1),

                introNotSeen.Then(() => new[] {
                        ScenarioExtensions.Animates("laughingChest", 1),
                        UnskippableSilenceFor(1.8f),
                        "laughingChest".Says("Hey, slimy pal, come here. Yes, right here. \nLook at me. Come up close. Closer, dickhead, closer.", "intro_1", 2.2f, true, SoundType.Loud),
                        ShortSilence,
                        gaveHeart.Then(
                                () => "player".LosesItem(ItemPrototypeId.TormentressHeart))
                            .Else(() => gaveHero2Heart.Then(
                                () => "player".LosesItem(ItemPrototypeId.FirstHeroBrotherHeart))
                            .Else(() => gaveBothHearts.Then(
                                () => new[] {
                                    "player".LosesItem(ItemPrototypeId.FirstHeroBrotherHeart),
                                    UnskippableSilenceFor(0.4f),
                                    "player".LosesItem(ItemPrototypeId.TormentressHeart),
                                    UnskippableShortSilence
                                })
                            .Else(() => gaveNothing.Then(
                                () => new DialogLine[] {})
                            .Else(() => new[] {
                                ScenarioExtensions.Animates("laughingChest", 12),
                                "laughingChest".Says("You'd kicked the can for me, huh?\nHaha, joking, of course. Forget it.", "intro_6", 2.8f, true, SoundType.Loud),
                                DialogRepository.ForceEnd
                            })))),

                        Player.Tumbles(),
                        ShortSilence,

                        ScenarioExtensions.Animates("laughingChest", 12),
                        "laughingChest".Says("How they ever call you a hero?", "intro_5", 1.8f),
                        ShortSilence,

                        gaveBothHearts.Then(() => new DialogLine[]{        
                            ScenarioExtensions.Animates("laughingChest", 16),
                            ShortSilence,
                            "laughingChest".Says("But you tossed these hearts to me yourself...\nDumb fools deserve all this fuss.", "intro_8", 2.9f),
                            ShortSilence,
                            SetsChesterState(LuckyDropChestGroupId.Chester3),
                            DialogRepository.ForceEnd
                        }),

                        ScenarioExtensions.Animates("laughingChest", 1),
                        ShortSilence,
                        "laughingChest".Says("And who told you you can be my backbone?\n<shakeall>I ain't a blowfish, dude.</shakeall>", "intro_4", 2.8f),
                        ShortSilence,
                        DialogRepository.ForceEnd
                    }
                ),

                introSeen.Then(() => new[] {
                        ScenarioExtensions.Animates("laughingChest", 1),
                        ShortSilence,
                        "laughingChest".Says("Nuh, pipsqueak, I don't feel like expelling my guts, sorry.", "intro_6", 2.5f, true, SoundType.Loud),
                        DialogRepository.ForceEnd
                    }
                )
            );
        }

        /// <summary>
        /// Scripts the hero's first encounter with the tormentress. It closes the same way as the
        /// witch hunter scene: she shoots, plays animation 2 and is permanently deactivated.
        /// </summary>
        private static void AddTormentressMeetsHero(DialogRepository repo)
        {
            // The camera goes to cameraFocus, is handed back by RestoreCamera for the imp's
            // cut-off greeting, and is refocused before the tormentress's last line, so the imp
            // speaks with the restored view. As in the witch hunter scene, Executes needs a
            // ShootDialogBehaviour on the tormentress object. After the shot there are 2.5 s
            // before animation 2, then 0.3 s before deactivation. A further 1 s passes before the
            // camera is restored, followed by half a second of silence.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownTormentressMeetsHero,
                UnskippableShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                "tormentress".Says("<shakeall a=0.15>And who do we have here?</shakeall>", "lore_1", 1.8f),
                ShortSilence,
                "tormentress".Says("<shakeall a=0.15>Fresh little fish in a bucket to play with?</shakeall>", "lore_2", 2.8f),
                ShortSilence,

                RestoreCamera,
                ShortSilence,
                "imp".Says("Ehhhh. Hello to y...", "intro_1", 2.1f),
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                UnskippableShortSilence,

                "tormentress".Says("<shakeall a=0.15>Let's see how long you'll last, shall we?!</shakeall>", "lore_3", 2.2f),
                ShortSilence,

                ScenarioExtensions.Executes("tormentress", x => x.GetComponent<ShootDialogBehaviour>().Shoot()),
                UnskippableSilenceFor(2.5f),

                ScenarioExtensions.Animates("tormentress", 2, false),
                UnskippableSilenceFor(0.3f),
                ScenarioExtensions.DeactivatesPermanently("tormentress"),
                UnskippableSilenceFor(1f),

                DialogRepository.RestoreCamera,
                SilenceFor(.5f)
                );
        }
    }
}
