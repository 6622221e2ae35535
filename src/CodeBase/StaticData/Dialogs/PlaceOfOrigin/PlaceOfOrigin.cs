/*
 * Registers scripted stage dialog scenarios for the sun and moon rooms of the place of origin into
 * a DialogRepository, each keyed by a DialogScenarioId. Each method builds an anonymous object of
 * named conditions over Player.Knowledge. It then passes AddStageDialogScenario an ordered array
 * of steps that mixes camera work, speech, object activation, knowledge writes and saves, with
 * Then branches gated by those conditions. The scenarios share state through Player.Knowledge: one
 * scenario writes which room came first and the first and second puzzle stages, and the others
 * read them. The rooms can be done in either order, so the same stage fields refer to a different
 * room depending on the recorded choice.
 */
using Assets.CodeBase.Extension;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using CodeBase.Data.Knowledge;
using CodeBase.Data.Knowledge.Dungeons;
using CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles;
using CodeBase.Gameplay.Quests;
using CodeBase.Model.Setup;
using DarkTonic.MasterAudio;
using Gameplay.Dialogs.StageDialogs;
using Gameplay.Mechanics.Objects.Stuff;
using UnityEngine;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
	public partial class PlaceOfOrigin
	{
		/// <summary>
		/// Plays the sun room's completion. It permanently deactivates the room mechanisms, shakes
		/// the camera three times, plays the cinematic and stops it after a 4.7 second silence,
		/// then records which puzzle stage is now solved.
		/// </summary>
		private static void AddPOSunRoomSolved(DialogRepository repo)
		{
			// Each condition wraps a lambda, so Player.Knowledge is read when the lambda is
			// invoked rather than at registration. The choice only records which room came first:
			// FirstPuzzleIsMoon means the sun room is the second puzzle, hence the crossed names.
			// MoonPuzzleResolved holds only once both stages are solved.
			var conditions = new
			{
				SunIsFirstPuzzle = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun)),
				SunIsSecondPuzzle = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon)),
				MoonPuzzleResolved = Condition(() => Player.Knowledge.Dialogs.PlaceOfOrigin.SecondPuzzleStage == TheOriginSecondPuzzleStage.SecondPuzzleSolved &&
							    Player.Knowledge.Dialogs.PlaceOfOrigin.FirstPuzzleStage == TheOriginFirstPuzzleStage.FirstPuzzleSolved)
			};

			// The stage writes come before the combined check so that the check sees the stage
			// just set. Example: doing the moon room first gives FirstPuzzleIsMoon and
			// FirstPuzzleStage solved; finishing the sun room then writes SecondPuzzleStage
			// solved, both stages match, and the three consoling lines play. With only one room
			// done, that branch, which ends in ForceEnd, is skipped and the single "Don't give up
			// now" line follows. Both paths reactivate the maiden and room mechanisms and save.
			repo.AddStageDialogScenario(DialogScenarioId.POSunRoomSolved, new[]
			{
				"roomMechanisms".DeactivatesPermanently(),
				CameraShakes,
				CameraShakes,
				CameraShakes,
				"cinematic".Executes((x) => x.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play()),
				UnscaledSilenceFor(4.7f),
				"cinematic".Executes((x) => x.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop()),
				UnscaledSilenceFor(2f),
				RestoreCamera,
				ShortSilence,
				"imp".Says("It's done.", "worked", 1.2f, true, SoundType.Default),
				ShortSilence,
				conditions.SunIsFirstPuzzle.Then(() => new [] 
				{
					Knowledge((x) => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSolved) 
				}),
				conditions.SunIsSecondPuzzle.Then(() => new[]
				{
					Knowledge((x) => x.Dialogs.PlaceOfOrigin.SecondPuzzleStage = TheOriginSecondPuzzleStage.SecondPuzzleSolved)
				}),
				conditions.MoonPuzzleResolved.Then(() => new[]
				{
					"imp".Says("We've come this far.", "console_1", 1.7f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("We'll get them out of here later somehow.", "console_2", 1.7f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("...If there is that \"later\".", "console_3", 1.8f, true, SoundType.Default),
					"maiden".Activates(),
					"roomMechanisms".Activates(),
					ProgressSaves,
					ForceEnd
				}),
				"imp".Says("You had to do it. Don't give up now.", "1_console_1", 1.8f, true, SoundType.Default),
				"maiden".Activates(),
				"roomMechanisms".Activates(),
				ProgressSaves,
				ForceEnd
			});
		}

		/// <summary>
		/// Runs when the moon room's sacrifice demand is seen. It focuses the camera on moonFocus,
		/// moves the hero, then takes one of two branches.
		/// </summary>
		private static void AddPOMoonRoomSacrificeStart(DialogRepository repo)
		{
			// The two conditions are exact complements, so exactly one branch matches.
			// FirstPuzzleNotSelected holds while neither room has been recorded as first.
			var conditions = new
			{
				FirstPuzzleSelected = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun) ||
							   Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon)),
				FirstPuzzleNotSelected = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun) is false &&
							   Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon) is false)
			};

			// When no room came first, the second branch records FirstPuzzleIsMoon, marks the
			// first puzzle seen, activates the sacrifice dialogs and sets quest step
			// SelectASacrifice. Once either choice exists, the moon room counts as the second
			// puzzle: its stage is marked seen and SelectASacrifice2 is set. Both branches save,
			// restore the camera taken by moonFocus and end.
			repo.AddStageDialogScenario(DialogScenarioId.POMoonRoomSacrificeStart, new[]
			{
				ShortSilence,
				"moonFocus".GetsCameraFocus(),
				HeroMovesTo(1, true),
				conditions.FirstPuzzleSelected.Then(() => new[]
				{
					ShortSilence,
					"imp".Says("Oh shit...", "sad_shit", 1.1f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("There's a statue on top of a coffin there...", "statue", 1.3f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("And the emanations...", "emanations", 1.2f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("Kid... it wants another one to sacrifice.", "kid", 1.6f, true, SoundType.Default),
					ShortSilence,
					ShortSilence,
					"imp".Says("...It honestly sickens me to know <i>this</i> is right under my home.", "bad_under_home", 2.1f, true, SoundType.Default),
					Knowledge((x) => x.Dialogs.PlaceOfOrigin.SecondPuzzleStage = TheOriginSecondPuzzleStage.SecondPuzzleSeen),
					SetQuestStep(QuestId.UnclesTask, QuestStepId.SelectASacrifice2),
					ProgressSaves,
					RestoreCamera,
					ForceEnd
				}),
				conditions.FirstPuzzleNotSelected.Then(() => new[]
				{
					ShortSilence,
					"imp".Says("...", "wow", 1.2f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("Bad news, kid.", "bad_news", 1.2f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("This wretched place requires...", "requires", 1.2f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("...a sacrifice. Someone has to be placed there, in the coffin below the statue.", "sacrifice", 2.2f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("And it can't be you. We have yet to fight the First Hero.", "you_cant", 2.7f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("I am really sorry.", "sorry", 1.7f, true, SoundType.Default),
					ShortSilence,
					"sacrificeDialogs".Activates(),
					Knowledge((x) => x.Choices.PlaceOfOrigin.Add(Choice.FirstPuzzleIsMoon)),
					Knowledge((x) => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSeen),
					SetQuestStep(QuestId.UnclesTask, QuestStepId.SelectASacrifice),
					ProgressSaves,
					RestoreCamera,
					ForceEnd
				})
			});
		}

		/// <summary>
		/// Mirrors the sun room's completion for the moon room. The darkness puzzle component is
		/// deactivated first, the moon light switches on between the shakes, and the cinematic runs
		/// for a 7.5 second silence. The puzzle object is deactivated permanently only after the
		/// camera is restored.
		/// </summary>
		private static void AddPOMoonRoomSolved(DialogRepository repo)
		{
			// These are crossed the same way as in the sun room: FirstPuzzleIsSun makes the moon
			// room the second puzzle. SunPuzzleResolved checks the same pair of stages as the sun
			// room's combined check.
			var conditions = new
			{
				MoonIsFirstPuzzle = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon)),
				MoonIsSecondPuzzle = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun)),
				SunPuzzleResolved = Condition(() => Player.Knowledge.Dialogs.PlaceOfOrigin.SecondPuzzleStage == TheOriginSecondPuzzleStage.SecondPuzzleSolved &&
							  Player.Knowledge.Dialogs.PlaceOfOrigin.FirstPuzzleStage == TheOriginFirstPuzzleStage.FirstPuzzleSolved)
			};

			// As in the sun room, the stage writes precede the combined check, so a second
			// completion sees both stages solved. Either ending activates the coffin and saves.
			repo.AddStageDialogScenario(DialogScenarioId.POMoonRoomSolved, new[]
			{
				"darknessPuzzle".Executes((x) => x.GetComponent<DarknessShapesPuzzle>().Deactivate()),
				CameraShakes,
				CameraShakes,
				"moonLight".Activates(),
				CameraShakes,
				"cinematic".Executes((x) => x.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play()),
				UnscaledSilenceFor(7.5f),
				"cinematic".Executes((x) => x.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop()),
				UnscaledSilenceFor(2f),
				RestoreCamera,
				ShortSilence,
				"imp".Says("...It worked.", "worked", 1.8f, true, SoundType.Default),
				ShortSilence,
				"darknessPuzzle".DeactivatesPermanently(),
				conditions.MoonIsFirstPuzzle.Then(() => new[]
				{
					Knowledge((x) => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSolved)
				}),
				conditions.MoonIsSecondPuzzle.Then(() => new[]
				{
					Knowledge((x) => x.Dialogs.PlaceOfOrigin.SecondPuzzleStage = TheOriginSecondPuzzleStage.SecondPuzzleSolved)
				}),
				conditions.SunPuzzleResolved.Then(() => new[]
				{
					"imp".Says("We've come this far.", "console_1", 1.7f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("We'll get them out of here later somehow.", "console_2", 1.7f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("...If there is that \"later\".", "console_3", 1.8f, true, SoundType.Default),
					"coffin".Activates(),
					ProgressSaves,
					ForceEnd
				}),
				"imp".Says("You had to do it. Don't give up now.", "1_console_1", 1.8f, true, SoundType.Default),
				"coffin".Activates(),
				ProgressSaves,
				ForceEnd
			});
		}

		/// <summary>
		/// Commentary on the sun room's mechanisms. It writes no knowledge and does not save, so
		/// what it says depends only on which room was recorded as first.
		/// </summary>
		private static void AddPOSunRoomMechanisms(DialogRepository repo)
		{
			// If neither choice is recorded, both branches are skipped and only the two opening
			// lines play.
			var conditions = new
			{
				SunIsFirstPuzzle = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun)),
				SunIsSecondPuzzle = Condition(() => Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon))
			};

			repo.AddStageDialogScenario(DialogScenarioId.POSunRoomMechanisms, new[]
			{
				ShortSilence,
				"imp".Says("These mechanisms... chains...", "1_mechanisms", 1.2f, true, SoundType.Default),
				ShortSilence,
 				"imp".Says("All this screams the \"Light\" or \"Radiance\" doesn't equal \"Good\".", "2_not_equal", 1.6f, true, SoundType.Default),
				ShortSilence,
				conditions.SunIsFirstPuzzle.Then(() => new[]
				{
 					"imp".Says("At least side the sacrificial lamb won't actually die here.", "3_wont_die", 2.1f, true, SoundType.Default),
					ShortSilence,
					"imp".Says("Although, I'm not sure if that can cheer anyone up.", "4_not_cheering", 1.9f, true, SoundType.Default)
				}),
				conditions.SunIsSecondPuzzle.Then(() => new[]
				{
					"imp".Says("I wonder if the First Hero needed to use someone here as well.", "5_fh_needed_to_use", 2.1f, true, SoundType.Default)
				})
			});
		}

		/// <summary>
		/// A short exchange with the maiden after her sacrifice in the sun room, cut short on later
		/// runs.
		/// </summary>
		private static void AddPOSunRoomsacrificedConvo(DialogRepository repo)
		{
			// Only this scenario's last step sets this flag.
			var conditions = new
			{
				RoomSacrificedConvoTalked = Condition(() => Player.Knowledge.Dialogs.PlaceOfOrigin.SunRoomSacrificedConvoTalked)
			};

			// The joke and the retort always play. If the flag is already set, the branch ends the
			// scenario there; otherwise the two remaining lines play and the flag is set, so later
			// runs stop after the retort.
			repo.AddStageDialogScenario(DialogScenarioId.POSunRoomSacrificedConvo, new[]
			{
				ShortSilence,
				"imp".Says("Um... So, how's your rest there so far? Healthy sunbathing?", "1_hey_joke", 2.1f, true, SoundType.Default),
				ShortSilence,
 				"maiden".Says("Oh, go fuck yourself!", "1_f_u", 1.1f, true, SoundType.Default),
				conditions.RoomSacrificedConvoTalked.Then(() => new[]
				{
					ForceEnd
				}),

				ShortSilence,
				"maiden".Says("But... Weird. I can't describe it. Like I'm here and not here.", "2_cant_describe", 2.1f, true, SoundType.Default),
				ShortSilence,
				"maiden".Says("Leave me. I don't feel time when there's no one around.", "3_leave", 1.9f, true, SoundType.Default),

				Knowledge((x) => x.Dialogs.PlaceOfOrigin.SunRoomSacrificedConvoTalked = true),
			});
		}
	}
}
