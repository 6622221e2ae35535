/*
 * Registers stage dialog scenarios for the Old Mill area with a DialogRepository. Each private
 * static method passes one scenario id and an ordered DialogLine array to
 * repo.AddStageDialogScenario. The array order is the playback script: spoken lines, camera focus
 * and restore, entity activations, opacity fades, timed silences, knowledge flags, quest steps and
 * an achievement update. Two scenarios branch on conditions read from
 * DialogRepository.Player.Knowledge, so a long intro plays first and a shorter variant follows on
 * later runs.
 */
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;

namespace CodeBase.StaticData.Dialogs.OldMill
{
  public partial class TheOldMill
  {
    /// <summary>
    /// The achievement update comes first, so it is issued before the long unscaled silence and the
    /// imp's line. The quest is moved to its next step only at the very end, after progress is
    /// saved.
    /// </summary>
    private static void AddMillSwampBossOutro(DialogRepository repo)
    {
      // UnscaledSilenceFor is used here, while most other scenarios use SilenceFor, which is a
      // distinct step.
      repo.AddStageDialogScenario(
        MillSwampBossOutro,
        new DialogLine[]
        {
          Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.DefeatLeechPrince, 1)),
					UnscaledSilenceFor(9),
					"imp".Says("The air feels... lighter?", "sniffs", 1.1f),
					ProgressSaves,
					ShortSilence,
					SetQuestStep(QuestId.UnclesTask, QuestStepId.FindOutWhatHappenedToMiller)
        });
    }

    /// <summary>
    /// This is a single spoken line followed by a short pause. No camera or entity steps are
    /// involved.
    /// </summary>
    private static void AddMillForestEntrance(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
				MillForestEntrance,
				new DialogLine[]
				{
					"imp".Says("Ho-ho! That's a welcome change of scenery, albeit being still disturbing.", "1_still_disturbing", 1.9f),
					ShortSilence
				});
		}

    /// <summary>
    /// This scenario has the same shape as the forest entrance one, with only a different line and
    /// voice key.
    /// </summary>
    private static void AddMillForestImpRaven(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
				MillForestImpRaven,
				new DialogLine[]
				{
					"imp".Says("I know it's rich coming from me, but those guys are fugly as hell!", "1_fugly_untransformed", 1.6f),
					ShortSilence
				});
		}

    /// <summary>
    /// The camera is focused on masterRaven before the shouts and restored only after the fade and
    /// a 3-unit silence. SilenceFor(3) outlasts the 2.5 passed to ChangesOpacity(0, 2.5f), so the
    /// raven can finish fading while the camera is still on it. The raven is deactivated
    /// permanently after the imp's reply, and ForceEnd closes the scenario.
    /// </summary>
    private static void AddForestMasterRavenPart1(DialogRepository repo)
    {
      repo.AddStageDialogScenario(
				MillForestMasterRavenPart1,
				new DialogLine[]
				{
					"masterRaven".GetsCameraFocus(),
					ShortSilence,
					"millersVoice".Shouts("Unbearable! FOOLS!", "shout_1", 1.2f),
					ShortSilence,
					"millersVoice".Shouts("Mistakes, MY mistakes!!!", "shout_2", 1.8f),
					"masterRaven".Animates(1),
					"lightning1".Activates(),
					ShortSilence,
					"masterRaven".Turns(FromPlayer),
					"masterRaven".Animates(1),
					"lightning2".Activates(),
					ShortSilence,
					"masterRaven".Turns(ToPlayer),
					"masterRaven".Animates(1),
					ShortSilence,
					"lightning3".Activates(),
					"lightning4".Activates(),
					"masterRaven".ChangesOpacity(0,2.5f),
					SilenceFor(3),
					RestoreCamera,
					ShortSilence,
					"imp".Says("The atmosphere is for sure electric here, huh.", "response_1", 2.3f),
					"masterRaven".DeactivatesPermanently(),
					Wiki(WikiId.Lightning),
					ForceEnd
				});
		}


		/// <summary>
		/// This hint scenario chooses its lines from a knowledge flag rather than playing a fixed
		/// list.
		/// </summary>
		private static void AddMillForest1DropletPuzzleHint(DialogRepository repo)
		{
		  // The anonymous object keeps a matching pair of conditions over the same flag,
		  // MillForest1DropletPuzzleHintIntroSeen. The lambdas are passed to Condition rather than
		  // evaluated here, so they read the player's knowledge as it stands whenever Condition
		  // consults them.
		  var conditions = new
		  {
			  IntroNotSeen = Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.MillForest1DropletPuzzleHintIntroSeen),
			  IntroSeen = Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.MillForest1DropletPuzzleHintIntroSeen)
		  };

			// The first branch's lines set MillForest1DropletPuzzleHintIntroSeen to true. On a
			// later run, the IntroSeen branch's condition holds instead, and the student repeats
			// only the three hint lines under the s_-prefixed voice keys.
			repo.AddStageDialogScenario(
				MillForest1DropletPuzzleHint,
				new DialogLine[]
				{
					conditions.IntroNotSeen
						.Then(() => new DialogLine[]
						  {
							Knowledge(x => x.Dialogs.OldMill.MillForest1DropletPuzzleHintIntroSeen = true),
							"student".Says("Eughhhhh... Equallll...", "hint_intro", 1.2f),
							ShortSilence,
							"student".Says("Beetle to boil first.", "hint_2", 1.8f),
							ShortSilence,
							"student".Says("Grimy grease goes then.", "hint_3", 1.8f),
							ShortSilence,
							"student".Says("Yelling yields the last.", "hint_4", 1.8f),
							ShortSilence,
							"student".Says("...must... remember...", "hint_outro", 1.2f),
							ShortSilence,
						  }),
					conditions.IntroSeen
						.Then(() => new DialogLine[]
						  {
							"student".Says("...Beetle to boil first.", "s_hint_2", 1.8f),
							ShortSilence,
							"student".Says("Grimy grease goes then.", "s_hint_3", 1.8f),
							ShortSilence,
							"student".Says("Yelling yields the last...", "s_hint_4", 1.8f),
							ShortSilence,
						  })
				});
		}

		/// <summary>
		/// The chest opens and the secret door appears, each under its own camera focus. The
		/// unskippable silences of 1 and 2 keep those reveals from being skipped before
		/// RestoreCamera. The imp's second line uses Says without the third numeric argument.
		/// </summary>
		private static void AddMillForest1DropletPuzzleSolved(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				MillForest1DropletPuzzleSolved,
				new DialogLine[]
					{
						"imp".Says("Fancy equipment that does nothing?..", "discovery_1", 2),
						ShortSilence,
						"chest".GetsCameraFocus(),
						UnskippableSilenceFor(1),
						"chest".Opens(),
						SilenceFor(1),
						"secretDoor".GetsCameraFocus(),
						"secretDoor".Appears(true),
						UnskippableSilenceFor(2),
						RestoreCamera,
						ShortSilence,
						"imp".Says("...or not.", "discovery_2"),
						ShortSilence
					});
		}

		/// <summary>
		/// This second raven encounter follows the part-one pattern, alternating Turns(FromPlayer)
		/// and Turns(ToPlayer) with Animates(1) between the shouts. It differs in activating "tree"
		/// before the fade and "challengeDoor" after the 3-unit silence but before the camera is
		/// restored.
		/// </summary>
		private static void AddForestMasterRavenPart2(DialogRepository repo)
		{
		  repo.AddStageDialogScenario(
		    MillForestMasterRavenPart2,
				new DialogLine[]
				{
					"masterRaven".GetsCameraFocus(),
					"masterRaven".Turns(FromPlayer),
					ShortSilence,
					"millersVoice".Says("My fault!", "self-deprecation_1"),
					"masterRaven".Animates(1),
					"lightning2".Activates(),
					"masterRaven".Turns(ToPlayer),
					"millersVoice".Shouts("MY FAULT!", "self_deprecation_2", 1.2f),
					"masterRaven".Animates(1),
					"lightning1".Activates(),
					"masterRaven".Turns(FromPlayer),
					"millersVoice".Shouts("<shakeall>MY FAULT!!!</shakeall>", "self_deprecation_3", 2),
					"masterRaven".Animates(1),
					ShortSilence,
					"tree".Activates(),
					"masterRaven".ChangesOpacity(0f, 2.5f),
					SilenceFor(3),
					"challengeDoor".Activates(),
					RestoreCamera,
					ShortSilence,
					"imp".Says("Quite egocentric, aren't we?..", "observation", 2),
					"masterRaven".DeactivatesPermanently(),
					ForceEnd
				});
		}

		/// <summary>
		/// Two UnskippableShortSilence steps in a row, then UnskippableSilenceFor(1.2f) and (.4f),
		/// hold the reveal before "reward" and "exit1" activate. The exit fades in over 0.5 while
		/// the raven fades out over 2.5. ProgressSaves ends the scenario, with no ForceEnd.
		/// </summary>
		private static void AddMillStormforestTrial1Outro(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
			  MillStormforestTrial1Outro,
				new DialogLine[]
				{
					SilenceFor(1),
					"masterRaven".GetsCameraFocus(),
					SilenceFor(1),
					"masterRaven".Appears(true),
					"masterRaven".Turns(ToPlayer),
					UnskippableShortSilence,
					UnskippableShortSilence,
					"masterRaven".Animates(1),
					UnskippableSilenceFor(1.2f),
					"lightning1".Activates(),
					UnskippableSilenceFor(.4f),
					"reward".Activates(),
					"exit1".Activates(),
					"exit1".ChangesOpacity(1, 0.5f),
					"masterRaven".ChangesOpacity(0, 2.5f),
					SilenceFor(3),
					RestoreCamera,
					ImpOu(false),
					ShortSilence,
					"imp".Says("Oooh, shiny thing!", "reaction_1", 1.6f),
					"masterRaven".DeactivatesPermanently(),
					ProgressSaves
				});
		}

		/// <summary>
		/// The third raven encounter again activates "tree" and, after the fade silence,
		/// "challengeDoor". It adds ImpOu(false) after RestoreCamera, as the trial outros do.
		/// </summary>
		private static void AddForestMasterRavenPart3(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				MillForestMasterRavenPart3,
				new DialogLine[]
				{
					"masterRaven".GetsCameraFocus(),
					"masterRaven".Turns(ToPlayer),
					ShortSilence,
					"millersVoice".Shouts("ALL THIIIIIS...", "destroy_1"),
					"millersVoice".Shouts("MUST BUUURRRNNNNNNNN!!!", "destroy_2", 1.5f),
					"masterRaven".Turns(FromPlayer),
					"masterRaven".Animates(1),
					UnskippableShortSilence,
					"lightning1".Activates(),
					"lightning2".Activates(),
					"masterRaven".Animates(1),
					UnskippableShortSilence,
					"lightning3".Activates(),
					ShortSilence,
					"lightning4".Activates(),
					"tree".Activates(),
					"masterRaven".ChangesOpacity(0f, 2.5f),
					SilenceFor(3),
					"challengeDoor".Activates(),
					RestoreCamera,
					ImpOu(false),
					ShortSilence,
					"imp".Says("Fancy tree again?", "again", 1.6f),
					"masterRaven".DeactivatesPermanently(),
					ForceEnd
				});
		}

		/// <summary>
		/// This scenario repeats the Trial1 outro step for step. Only the imp's line differs, and
		/// the voice key "reaction_1" is reused.
		/// </summary>
		private static void AddMillStormforestTrial2Outro(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
			  MillStormforestTrial2Outro,
				new DialogLine[]
				{
					SilenceFor(1),
					"masterRaven".GetsCameraFocus(),
					SilenceFor(1),
					"masterRaven".Appears(true),
					"masterRaven".Turns(ToPlayer),
					UnskippableShortSilence,
					UnskippableShortSilence,
					"masterRaven".Animates(1),
					UnskippableSilenceFor(1.2f),
					"lightning1".Activates(),
					UnskippableSilenceFor(.4f),
					"reward".Activates(),
					"exit1".Activates(),
					"exit1".ChangesOpacity(1, .5f),
					"masterRaven".ChangesOpacity(0, 2.5f),
					SilenceFor(3),
					RestoreCamera,
					ImpOu(false),
					ShortSilence,
					"imp".Says("Ah! Here goes the reward!", "reaction_1", 1.6f),
					"masterRaven".DeactivatesPermanently(),
					ProgressSaves
				});
		}

		/// <summary>
		/// This scenario chooses between a three-line imp intro and a one-line reminder, based on
		/// UntransformedSeekingPartIntroSeen.
		/// </summary>
		private static void AddMillForest2UntransformedSeekingPart(DialogRepository repo)
		{
			// IntroSeen and IntroNotSeen are complementary conditions over one flag. The object
			// also defines conditions over StormForest2PuzzlePartReceived, which the scenario
			// below does not reference.
			var condition = new
			{
				IntroSeen = Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedSeekingPartIntroSeen),
				IntroNotSeen = Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedSeekingPartIntroSeen),
				StormForest2PuzzleYetToBeRecieved = Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.StormForest2PuzzlePartReceived),
				StormForest2PuzzlePartReceived = Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.StormForest2PuzzlePartReceived)
			};

			// The intro branch sets UntransformedSeekingPartIntroSeen to true as its first line.
			// On a later run, IntroSeen holds, and only the short reminder is played.
			repo.AddStageDialogScenario(
				MillForest2UntransformedSeekingPart,
				new DialogLine[]
					{
						condition.IntroNotSeen
							.Then(() =>
								new DialogLine[]
								{
									Knowledge(x => x.Dialogs.OldMill.UntransformedSeekingPartIntroSeen = true),
									"imp".Says("Now where could that last puzzle gear be?.. I'm certainly not up for doing anything with these fugly mushysuits...", "hint_intro"),
									ShortSilence,
									"imp".Says("Surely at some point they should have been stuffed into a pocket of someone from town though!", "hint_2"),
									ShortSilence,
									"imp".Says("Gnomes?.. Satyres?.. Dwarves?.. CMON!", "hint_2_conclusion", 1.5f)
								}),
						condition.IntroSeen
							.Then(() =>
								new DialogLine[]
								{
									"imp".Says("Come on! Gotta find one of those mushysuits!", "hint_s_1", 1.5f),
								})
					});
		}
	}
}
