/*
 * Builds the scripted dialog for the second-room sacrifice in the PlaceOfOrigin scenario as arrays
 * of DialogLine steps. nco is the entry sequence. It moves the camera and the hero, lets the
 * player pick one of two replies, and then offers up to four companions to sacrifice, each option
 * paired by Then with a condition named after that companion not being down. Each option is a
 * PlayerLine built by a *GoesLine method. That method points at the matching *GoesDialog and keeps
 * its delegate in a field on first use. Every *GoesDialog ends with the same tail: blackout,
 * permanent deactivation of that speaker, a puzzle-dependent Insert, knowledge updates, the quest
 * step, a save, camera restore and a forced end.
 */
namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
    public partial class PlaceOfOrigin
    {
        private sealed partial class aoh
        {
            /// <summary>
            /// Returns the opening sequence of the second-room exchange as one flat array. The
            /// order is: centre camera focus, a pause, HeroMovesTo(1, true), a wordless imp line, a
            /// two-way player reply, two imp remarks separated by pauses, and the final pick of who
            /// is sacrificed. The two first replies carry different follow-ups,
            /// PlaceOfOrigin.aog.mnp.mwj and PlaceOfOrigin.aog.mnp.mwk, passed as the third
            /// ToPlayerLine argument.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<global::Gameplay.Dialogs.StageDialogs.DialogLine> nco()
            {
                // The last SaysOneOf has four entries, each built by Then from an If condition and
                // a line factory. The Goes dialogs below set ApprenticeDown, StorgzDown,
                // TormentressDown (for the Verzilla option) and UncleDown, so the flag a sacrifice
                // sets is the one its own guard here is named after. Each factory is a method
                // group converted only when its field is still null and then stored by the ??
                // assignment, so repeated calls to nco reuse the same four delegates.
                global::Gameplay.Dialogs.StageDialogs.DialogLine[] b = new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                {
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.GetsCameraFocus("cameraFocusCenter"),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.HeroMovesTo(1, true),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("imp", "...", "silent", 1.5f, false,
                        Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.SaysOneOf("player",
                        new Assets.CodeBase.Gameplay.Dialogs.StageDialogs.PlayerLine[]
                        {
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.ToPlayerLine(
                                "...The second one requires a sacrifice as well. I'm truly sorry.", "1_ultimate_sacrifice_2",
                                PlaceOfOrigin.aog.mnp.mwj),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.ToPlayerLine(
                                "I've come this far. And we need to pay the price in that second room as well.", "2_im_a_hero_2",
                                PlaceOfOrigin.aog.mnp.mwk)
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("imp",
                        "I have a hunch that everybody would still say the same.",
                        "feels_same", 3f, true, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("imp", "Your call.", "your_call", 1.1f, true,
                        Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.SaysOneOf("player",
                        new Assets.CodeBase.Gameplay.Dialogs.StageDialogs.PlayerLine[]
                        {
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.ApprenticeIsNotDown,
                                ncb ?? (ncb = ApprenticeGoesLine)),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.StorgzIsNotDown,
                                ncd ?? (ncd = StorgzGoesLine)),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.VerzillaIsNotDown,
                                ncf ?? (ncf = VerzillaGoesLine)),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.UncleIsNotDown,
                                nch ?? (nch = UncleGoesLine))
                        })
                };
                // A new array is allocated on every call, so no two calls share an instance.
                // Because it is an array, enumerating the result more than once yields the same
                // steps in the same order.
                return b;
            }

            /// <summary>
            /// Builds the choice entry shown as "The Best Apprentice" with key "apprentice_goes_2".
            /// Its follow-up is ApprenticeGoesDialog, so picking this entry leads into that
            /// sequence.
            /// </summary>
            internal Assets.CodeBase.Gameplay.Dialogs.StageDialogs.PlayerLine ApprenticeGoesLine()
            {
                // nca holds the delegate for ApprenticeGoesDialog. It is created only while nca is
                // null and reused afterwards, so every PlayerLine built here refers to the same
                // delegate instance.
                return Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.ToPlayerLine("The Best Apprentice", "apprentice_goes_2", 
                    nca ?? (nca = ApprenticeGoesDialog));
            }

            /// <summary>
            /// Plays the apprentice's sacrifice with the camera on the right. After the
            /// apprentice's first line, two Then blocks keyed on If.VerzillaIsDown and
            /// If.VerzillaIsNotDown carry different farewells. The NotDown block brings in the
            /// "tormentress" speaker, the same speaker VerzillaGoesDialog deactivates. A third
            /// block on If.TormentressNotSaved adds one more apprentice line. The tail marks the
            /// apprentice as taken: ApprenticeDown is set to true and "apprentice" is deactivated
            /// permanently.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<global::Gameplay.Dialogs.StageDialogs.DialogLine> ApprenticeGoesDialog()
            {
                // The tail order matters. BlackoutFor(1f) comes before DeactivatesPermanently, so
                // the removal sits inside the blackout step sequence. The FirstPuzzleIsMoon and
                // FirstPuzzleIsSun blocks each Insert a different sequence (myk or myl). Both
                // Knowledge writes and SetQuestStep come before ProgressSaves, so they are already
                // applied at that point in the list. RestoreCamera undoes the focus set at the
                // start, and ForceEnd is always the last step.
                return new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                {
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.GetsCameraFocus("cameraFocusRight"),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                        "I told you it was the right choice!", "a_2_take_me_1", 1.5f, true,
                        Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.VerzillaIsDown,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                                "Just wait for me, my love.", "a_2_vd_take_me_1", 1.3f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                                "We'll be together soon.", "a_2_vd_take_me_2", 1.2f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ImpSquints(false),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("imp",
                                "*Did we forget to tell them they're not gonna die?*", "a_2_vd_cope_1", 2.1f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.VerzillaIsNotDown,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress", "But...",
                                "a_2_vnd_take_me_1", 0.8f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                                "No. My beloved, for once, listen to me.", "a_2_vnd_take_me_2", 2.9f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                                "Let me at least once be your hero.", "a_2_vnd_take_me_3", 2.9f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress", "Stubborn idiot.",
                                "a_2_vnd_take_me_2", 0.9f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress", "I love you.",
                                "a_2_vnd_take_me_3", 1.2f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                                "I'm ready. Let's go.", "a_2_vnd_take_me_4", 1.9f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.TormentressNotSaved,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                                "I have to fix at least one thing.", "a_2_take_me_2", 1.6f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence
                        }),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.BlackoutFor(1f),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.DeactivatesPermanently("apprentice"),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsMoon,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myk)
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsSun,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myl)
                        }),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) =>
                            x.Dialogs.PlaceOfOrigin.SecondPuzzleStage =
                                CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin.TheOriginSecondPuzzleStage
                                    .SecondPuzzleSacrificeChosen),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) => x.Dialogs.PlaceOfOrigin.ApprenticeDown = true),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.SetQuestStep(
                        CodeBase.Gameplay.Quests.QuestId.UnclesTask, CodeBase.Gameplay.Quests.QuestStepId.FindTheWayToTheDice3),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ProgressSaves,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.RestoreCamera,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ForceEnd
                };
            }

            /// <summary>
            /// Builds the choice entry shown as "The Witchhunter" with key "storgz_goes_2". It
            /// leads into StorgzGoesDialog through the ncc field, which is filled once by the ??
            /// assignment and reused on later calls.
            /// </summary>
            internal Assets.CodeBase.Gameplay.Dialogs.StageDialogs.PlayerLine StorgzGoesLine()
            {
                return Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.ToPlayerLine("The Witchhunter", "storgz_goes_2", 
                    ncc ?? (ncc = StorgzGoesDialog));
            }

            /// <summary>
            /// The shortest of the four sacrifices, with no conditional exchange. The camera
            /// focuses left, "storgz" speaks one line and a pause follows, then the shared tail
            /// runs. Here the tail deactivates "storgz" and sets StorgzDown, which corresponds to
            /// the If.StorgzIsNotDown guard on this option in nco.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<global::Gameplay.Dialogs.StageDialogs.DialogLine> StorgzGoesDialog()
            {
                // Apart from the speaker and its line, the steps match the tail of the other Goes
                // dialogs. That includes the stage value SecondPuzzleSacrificeChosen and the quest
                // step FindTheWayToTheDice3 under UnclesTask. A change to the shared tail must
                // therefore be made in all four methods to keep the outcomes consistent.
                return new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                {
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.GetsCameraFocus("cameraFocusLeft"),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("storgz", "You, kid... Do the right thing.", "s_2_take_me_1",
                        1.8f, true, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.BlackoutFor(1f),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.DeactivatesPermanently("storgz"),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsMoon,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myk)
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsSun,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myl)
                        }),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) =>
                            x.Dialogs.PlaceOfOrigin.SecondPuzzleStage =
                                CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin.TheOriginSecondPuzzleStage
                                    .SecondPuzzleSacrificeChosen),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) => x.Dialogs.PlaceOfOrigin.StorgzDown = true),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.SetQuestStep(
                        CodeBase.Gameplay.Quests.QuestId.UnclesTask, CodeBase.Gameplay.Quests.QuestStepId.FindTheWayToTheDice3),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ProgressSaves,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.RestoreCamera,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ForceEnd
                };
            }

            /// <summary>
            /// Builds the choice entry shown as "The Captain" with key "verzilla_goes_2". It is
            /// guarded in nco by If.VerzillaIsNotDown, and its follow-up is VerzillaGoesDialog,
            /// cached in nce.
            /// </summary>
            internal Assets.CodeBase.Gameplay.Dialogs.StageDialogs.PlayerLine VerzillaGoesLine()
            {
                // nce is assigned only when null, so the delegate for VerzillaGoesDialog is
                // created on the first call and shared by later calls.
                return Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.ToPlayerLine("The Captain", "verzilla_goes_2", 
                    nce ?? (nce = VerzillaGoesDialog));
            }

            /// <summary>
            /// Plays the Verzilla option with the camera on the right. The speaker who leaves is
            /// "tormentress": that id is deactivated and TormentressDown is set, while no Verzilla
            /// flag is written here. The opening exchange depends on the apprentice. The
            /// If.ApprenticeIsNotDown block is a longer scene with the apprentice pleading and
            /// being cut off. The If.ApprenticeIsDown block has the tormentress speaking alone.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<global::Gameplay.Dialogs.StageDialogs.DialogLine> VerzillaGoesDialog()
            {
                // In the ApprenticeIsNotDown block, the apprentice line "My lo..." passes false as
                // the fifth Says argument, where the neighbouring lines pass true. The imp's "..."
                // line in nco and "Wha..." in UncleGoesDialog use false the same way, so the flag
                // marks those broken-off lines. After the conditional exchange the shared tail
                // runs: blackout, deactivation, the Moon or Sun Insert, the stage and down flags,
                // quest step, save, camera restore and forced end.
                return new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                {
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.GetsCameraFocus("cameraFocusRight"),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.ApprenticeIsNotDown,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice",
                                "No! Please, don't do it!", "v_2_and_take_me_1", 1.5f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress",
                                "Hush, you. I'm dead anyway, and dead shouldn't come back. Just...", "v_2_and_take_me_1",
                                2.9f, true, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress", "...survive, okay?",
                                "v_2_and_take_me_2", 1.5f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("apprentice", "My lo...",
                                "v_2_and_take_me_2", 0.9f, false,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress",
                                "...Shut up. Let's do this already.", "v_2_and_take_me_3", 1.9f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.ApprenticeIsDown,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress",
                                "Let's see if this dead fish still jumps.", "v_2_take_me_1", 2.1f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                            Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("tormentress",
                                "...*sigh* why did he had to be such a fool?..", "v_2_take_me_2", 2.2f, true,
                                Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence
                        }),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.BlackoutFor(1f),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.DeactivatesPermanently("tormentress"),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsMoon,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myk)
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsSun,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myl)
                        }),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) =>
                            x.Dialogs.PlaceOfOrigin.SecondPuzzleStage =
                                CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin.TheOriginSecondPuzzleStage
                                    .SecondPuzzleSacrificeChosen),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) => x.Dialogs.PlaceOfOrigin.TormentressDown = true),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.SetQuestStep(
                        CodeBase.Gameplay.Quests.QuestId.UnclesTask, CodeBase.Gameplay.Quests.QuestStepId.FindTheWayToTheDice3),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ProgressSaves,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.RestoreCamera,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ForceEnd
                };
            }

            /// <summary>
            /// Builds the choice entry shown as "My Uncle" with key "uncle_goes_2". It is guarded
            /// in nco by If.UncleIsNotDown, and its delegate for UncleGoesDialog is created once
            /// and kept in ncg.
            /// </summary>
            internal Assets.CodeBase.Gameplay.Dialogs.StageDialogs.PlayerLine UncleGoesLine()
            {
                // The ?? assignment means ncg is written only on the first call. Any later
                // PlayerLine for this option reuses the stored delegate.
                return Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.ToPlayerLine("My Uncle", "uncle_goes_2", 
                    ncg ?? (ncg = UncleGoesDialog));
            }

            /// <summary>
            /// Plays the uncle's sacrifice with the camera on the left. A cut-off imp line
            /// ("Wha...", fifth argument false) is followed directly by the uncle's two lines, with
            /// no conditional blocks. The tail then deactivates "uncle" and sets UncleDown to true.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<global::Gameplay.Dialogs.StageDialogs.DialogLine> UncleGoesDialog()
            {
                // The imp line and the first uncle line share the key "u_2_take_me_1" but differ
                // in the float argument: 0.9f for the short interjection, 3.2f for the long
                // sentence. The float grows with line length across the file, for example 1.1f for
                // "Your call." and 3f for the hunch line in nco. The remaining steps are the
                // shared tail, ending in ForceEnd.
                return new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                {
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.GetsCameraFocus("cameraFocusLeft"),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("imp", "Wha...", "u_2_take_me_1", 0.9f, false,
                        Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("uncle",
                        "Thank you for letting your old man be a Hero once again.", "u_2_take_me_1", 3.2f, true,
                        Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Says("uncle", "And... I'm proud of you, my boy.",
                        "u_2_take_me_2", 1.9f, true, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Default),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.BlackoutFor(1f),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.DeactivatesPermanently("uncle"),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsMoon,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myk)
                        }),
                    Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions.Then(If.FirstPuzzleIsSun,
                        () => new global::Gameplay.Dialogs.StageDialogs.DialogLine[]
                        {
                            Assets.CodeBase.StaticData.Repositories.DialogRepository.Insert(PlaceOfOrigin.aog.mnp.myl)
                        }),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) =>
                            x.Dialogs.PlaceOfOrigin.SecondPuzzleStage =
                                CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin.TheOriginSecondPuzzleStage
                                    .SecondPuzzleSacrificeChosen),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.Knowledge(
                        (Assets.CodeBase.Model.KnowledgeWrapper x) => x.Dialogs.PlaceOfOrigin.UncleDown = true),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.SetQuestStep(
                        CodeBase.Gameplay.Quests.QuestId.UnclesTask, CodeBase.Gameplay.Quests.QuestStepId.FindTheWayToTheDice3),
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ProgressSaves,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.RestoreCamera,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ShortSilence,
                    Assets.CodeBase.StaticData.Repositories.DialogRepository.ForceEnd
                };
            }
        }
    }
}
