/*
 * Registers the Greedfort town dialog scenes with a DialogRepository, each under its own
 * DialogScenarioId, as ordered sequences of spoken lines, player choices, camera and animation
 * steps, and world-state changes. AddTo is the only public entry point and calls one private
 * builder per scene. Many scenes open with Condition(...).Then(...) branches that read flags in
 * Player.Knowledge. Several branches write those same flags back through Knowledge(...), so a
 * scene can play differently on later visits. Two setup scenarios guard on boss flags and then
 * swap whole groups of scene objects on and off. The Greedfort* builders register _AM variants
 * whose speakers mostly carry an afterMorzok suffix.
 */
using Assets.CodeBase.StaticData.Dialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using Assets.Entitas;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.Tutorial;
using CodeBase.Gameplay.Quests;
using Data.Knowledge.Dungeons.Circus;

namespace StaticData.Dialogs.Greedfort
{
	/// <summary>
	/// Holds no state: every member is static and only builds scenario definitions. Unqualified
	/// helpers such as Condition, Knowledge, ForceEnd, ShortSilence and StartTrade are reached
	/// through the using static directives above.
	/// </summary>
	public class Town
	{
		/// <summary>
		/// Registers all 21 scenarios, and each builder passes a distinct DialogScenarioId. The
		/// builders share no fields, so the call order here only decides the order of registration,
		/// not what any scene contains.
		/// </summary>
		public static void AddTo(DialogRepository repo)
		{
			AddOldSailorDialog(repo);
			AddCat(repo);
			AddSquid(repo);
			AddDrunkard2(repo);
			AddDog(repo);
			AddDrunkard1(repo);
			AddTownWindow1(repo);
			AddTownDoor1(repo);
			AddTownDoor2(repo);
			AddTownDoor3(repo);
			AddTrader(repo);
			AddGoldChest(repo);
			AddGreedfortSetupAfterMorzokDefeated(repo);
			AddGreedfortSquid(repo);
			AddGreedfortWindow(repo);
			AddGreedfortDoor1(repo);
			AddGreedfortCat(repo);
			AddGreedfortDrunkard2(repo);
			AddGreedfortDog(repo);
			AddGreedfortDrunkard1(repo);
			AddGreedfortSetupAfterPapperDragonDefeated(repo);
		}

		private static void AddTownWindow1(DialogRepository repo)
		{
			// These town scenes switch to their later lines once the circus stage reaches
			// CompereConfessionSeen. The >= comparison relies on CircusDialogStage values being ordered
			// by progress. ForceEnd stops the default lines that follow from playing afterwards.
			var compareConfessed = Condition(() => Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen);

			// Before the confession stage is reached, the single default line at the end is what
			// plays.
			repo.AddStageDialogScenario(DialogScenarioId.TownWindow1,
				compareConfessed.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("imp", "Good ol’ Greedfort, I was not missing you.", "still_a_dump", 2.8f),
					ForceEnd
				}),
				ScenarioExtensions.Says("imp", "One of the crucial nests of Brotherhood. Such a dump.", "good_ol_greedfort", 2.8f)
			);
		}

		private static void AddTownDoor1(DialogRepository repo)
		{
			// This is the same stage check as in AddTownWindow1, AddDrunkard2 and AddDrunkard1,
			// written separately in each one. If the threshold moves, change all four so the town
			// switches its lines together.
			var compareConfessed = Condition(() => Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen);

			// On the default path, ImpSquints(false) is placed between the door's greeting and the
			// imp's aside. The later branch swaps both lines for a two-line exchange of insults.
			repo.AddStageDialogScenario(DialogScenarioId.TownDoor1,
				compareConfessed.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("townDoor1", "Prick.", "prick", 0.7f, true, SoundType.Custom1),
					ShortSilence,
					ScenarioExtensions.Says("imp", "Moron.", "moron", 0.7f, true),
					ForceEnd
				}),
				ScenarioExtensions.Says("townDoor1", "Rejoice! Brotherhood's Sigil shines upon us!", "being_a_port", 1.7f, true, SoundType.Custom2),
				ShortSilence,
				ImpSquints(false),
				ScenarioExtensions.Says("imp", "<i>*fanatics!*</i>", "still_a_dump_first_time", 1.2f)
			);
		}

		private static void AddOldSailorDialog(DialogRepository repo)
		{
			// The two checks can never both be true: one needs TraderMetAlready set and the other
			// needs it clear. For example, BossDefeated = true with TraderMetAlready = false fails
			// the first check and passes the second, so the first-meeting scene plays. The
			// unconditional lines at the end play only when the trader has been met but
			// MidgetCaves.BossDefeated is still false.
			System.Func<bool> compareTraderNotMet = Condition(() => !Player.Knowledge.Dialogs.Circus.TraderMetAlready),
				compareMorzokDefeated = Condition(() =>
					Player.Knowledge.Dialogs.MidgetCaves.BossDefeated &&
					Player.Knowledge.Dialogs.Circus.TraderMetAlready);

			// Every one of the three first-meeting choices (eavesdrop, interrupt, step away) sets
			// TraderMetAlready = true, so that long scene plays at most once. After it, the
			// scenario falls to the repeat greeting, or to the post-boss branch once the boss is
			// defeated. Each first-meeting sub-branch that focuses the camera on oldSailor has a
			// RestoreCamera before control returns to the player.
			repo.AddStageDialogScenario(DialogScenarioId.OldSailor,
				compareMorzokDefeated.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("trader", "Still alive? Didn't expect that.", "am_still_alive", 1.1f),
					ScenarioExtensions.SaysOneOf("player",
						"Well, I am. Now show me your goods.".ToPlayerLine("am_y", () => new DialogLine[]
						{
							ScenarioExtensions.Says("trader", "Sure.", "am_here", 0.8f),
							StartTrade,
							ForceEnd
						}),
						"Don't judge the book, you know.".ToPlayerLine("am_confl", () => new DialogLine[]
						{
							ScenarioExtensions.Says("trader", "What book?.. The hell ye're babbling about?", "am_idk", 0.8f),
							ForceEnd
						}),
						"Yes, I am alive, you're an asshole and I'm leaving.".ToPlayerLine("am_no", () => new DialogLine[]
						{
							ScenarioExtensions.Says("trader", "Good riddance.", "am_f_off", 1.2f),
							ForceEnd
						}))
				}),

				compareTraderNotMet.Then(() => new DialogLine[]
				{
					DeactivateDialogEnterZone,
					ScenarioExtensions.GetsCameraFocus("oldSailor"),
					ScenarioExtensions.Says("oldSailor", "...whole town, hopping mad.", "madness", 1f),
					ShortSilence,
					ScenarioExtensions.Says("trader", "Damn, grumps, that's tough.", "dats_tough", 1.2f),
					RestoreCamera,
					ShortSilence,
					ScenarioExtensions.Says("imp", "Sh-h-h! Let me hear what's that about!", "shush", 1.5f),
					ScenarioExtensions.SaysOneOf("player",
						"*stay awhile and listen*".ToPlayerLine("eavesdrop", () => new DialogLine[]
						{
							ScenarioExtensions.GetsCameraFocus("oldSailor"),
							ScenarioExtensions.Says("oldSailor", "Only by Sea's mercy I'm standing here alive, boy.", "1_lucky_im_alive", 1.3f, true, SoundType.Custom1),
							ShortSilence,
							ScenarioExtensions.Says("trader", "Did anyone else make it..?", "1_anyone_else", 1.3f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "...", "1_silence", 1f, true, SoundType.Custom2),
							ShortSilence,
							ScenarioExtensions.Says("trader", "Fuck, grumps. And the Brotherhood?", "1_mb_brotherhood", 1.8f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "<shakeall a=0.15>They can choke on an anchor-sized dick!</shakeall>", "1_fuck_BH", 2.5f, false, SoundType.Custom3),
							ScenarioExtensions.Says("trader", "Not so loud, old man!", "1_shush", 2f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "Then don't ask stupid questions!", "1_wont_help", 1.5f, true, SoundType.Custom4),
							ShortSilence,
							RestoreCamera,
							ScenarioExtensions.Says("imp", "I think they've talked about other place, not Greedfort.", "1_other_town", 1.6f),
							ShortSilence,
							ScenarioExtensions.Says("imp", "I'm curious though...", "1_alas", 1.2f, false),
							ScenarioExtensions.GetsCameraFocus("oldSailor"),
							ShortSilence,
							ShortSilence,
							ScenarioExtensions.Says("trader", "Oi, you there! Buyin' anything?", "1_oi_you", 0.9f),
							HeroMovesTo(1),
							Knowledge(x => x.Dialogs.Circus.TraderMetAlready = true),
							ScenarioExtensions.SaysOneOf("player",
								"Uh, sure. What do you have?".ToPlayerLine("1.2_y", () => new DialogLine[]
								{
									ScenarioExtensions.Says("trader", "Take yer look.", "1.2_here", 0.8f),
									StartTrade,
									ForceEnd
								}),
								"What were you two talking about?".ToPlayerLine("1.2_confl", () => new DialogLine[]
								{
									ScenarioExtensions.Says("trader", "None to yer interest.", "1.2_nonna_your_business", 0.8f),
									StartTrade,
									ForceEnd
								}),
								"No, just passing by.".ToPlayerLine("1.2_no", () => new DialogLine[]
								{
									ScenarioExtensions.Says("trader", "Then pass elsewhere, would ye?.", "1.2_f_off", 1.2f),
									ForceEnd
								}))
						}),
						"*come closer*".ToPlayerLine("interrupt", () => new DialogLine[]
						{
							ScenarioExtensions.Says("oldSailor", "Only by Sea's mercy...", "2_lucky", 0.9f, true, SoundType.Laugh),
							HeroMovesTo(1),
							ShortSilence,
							ScenarioExtensions.Says("trader", "Wait, grumps, we'll talk later.", "2_hold_up", 1.3f),
							ShortSilence,
							ScenarioExtensions.Says("trader", "Oi, you. Buyin' anything?", "2_buying_anything", 1.1f),
							Knowledge(x => x.Dialogs.Circus.TraderMetAlready = true),
							ScenarioExtensions.SaysOneOf("player",
								"Uh, sure. What do you have?".ToPlayerLine("2_y", () => new DialogLine[]
								{
									ScenarioExtensions.Says("trader", "Take yer look.", "2_here", 0.8f),
									StartTrade,
									ForceEnd
								}),
								"What were you two talking about?".ToPlayerLine("2_confl", () => new DialogLine[]
								{
									ScenarioExtensions.Says("trader", "None to yer interest.", "2_nonna_your_business", 0.8f),
									StartTrade,
									ForceEnd
								}),
								"No, just passing by.".ToPlayerLine("2_no", () => new DialogLine[]
								{
									ScenarioExtensions.Says("trader", "Then pass elsewhere, would ye?.", "2_f_off", 1.2f),
									ForceEnd
								}))
						}),
						"*step away*".ToPlayerLine("3_get_away", () => new DialogLine[]
						{
							ShortSilence,
							ScenarioExtensions.Says("imp", "Hey! Damn, you're no fun.", "3_imp_pissed", 1.2f),
							Knowledge(x => x.Dialogs.Circus.TraderMetAlready = true),
							ForceEnd
						}))
				}),

				ScenarioExtensions.Says("trader", "You again? Fancy anything?", "buying_anything", 1.1f),
				ScenarioExtensions.SaysOneOf("player",
					"Uh, sure. What do you have?".ToPlayerLine("y", () => new DialogLine[]
					{
						ScenarioExtensions.Says("trader", "Take yer look.", "here", 0.8f),
						StartTrade,
						ForceEnd
					}),
					"So, what were you two talking about?".ToPlayerLine("confl", () => new DialogLine[]
					{
						ScenarioExtensions.Says("trader", "Something called 'nonna yer business'.", "nonna_your_business", 0.8f),
						StartTrade,
						ForceEnd
					}),
					"No, just passing by.".ToPlayerLine("no", () => new DialogLine[]
					{
						ScenarioExtensions.Says("trader", "Then pass elsewhere, would ye?.", "f_off", 1.2f),
						ForceEnd
					}))
			);
		}

		/// <summary>
		/// Unconditional, so it plays the same way every time. Both options use the ToPlayerLine
		/// overload that takes an extra boolean, and neither option branch ends with ForceEnd.
		/// </summary>
		private static void AddTrader(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.Trader,
				ScenarioExtensions.Says("trader", "Fancy anything?", "hey", 0.5f, true, SoundType.Custom1),
				ScenarioExtensions.SaysOneOf("player",
					"What's in stock?".ToPlayerLine("lets_trade", true, () => new DialogLine[]
					{
						ScenarioExtensions.Says("trader", "See for yerself...", "trader_response_y", 1f, true, SoundType.Custom2),
						StartTrade
					}),
					"Nah, not now.".ToPlayerLine("lets_not_trade", true, () => new DialogLine[]
					{
						ShortSilence,
						ScenarioExtensions.Says("trader", "See ye.", "trader_response_bye", 0.5f, true, SoundType.Custom3)
					}))
			);
		}

		private static void AddGoldChest(DialogRepository repo)
		{
			// The variable is named compareTraderNotMet, but it tests GoldChestMetAlready, which
			// is a separate flag from the trader's TraderMetAlready.
			var compareTraderNotMet = Condition(() => !Player.Knowledge.Dialogs.Circus.GoldChestMetAlready);

			// The flag is set as the very first step of the intro branch, before any chest line or
			// choice. The intro is therefore recorded as seen even if the player refuses. Each
			// chest line is wrapped between Animates("laughingChest", 11) and
			// Animates("laughingChest", 1). New chest lines should keep that same pair around
			// them. Both accepting paths run RestoreCamera and UnskippableShortSilence before
			// StartGoldUpgrade.
			repo.AddStageDialogScenario(
				DialogScenarioId.GoldChest,
				compareTraderNotMet.Then(() => new DialogLine[]
				{
					Knowledge(x => x.Dialogs.Circus.GoldChestMetAlready = true),
					ScenarioExtensions.Animates("laughingChest", 11),
					ScenarioExtensions.Says("laughingChest", "Hey, tin-head! Want to improve your things?", "1_hey", 2.1f, true, SoundType.Custom1),
					ScenarioExtensions.Animates("laughingChest", 1),
					ShortSilence,
					ScenarioExtensions.Says("imp", "He's been a real jerk to us! This must be another trap of his!", "1_trap", 2.2f),
					ShortSilence,
					ScenarioExtensions.Animates("laughingChest", 11),
					ScenarioExtensions.Says("laughingChest", "What? I've never seen you two before.", "1_dunno", 2.1f, true, SoundType.Custom1),
					ScenarioExtensions.Animates("laughingChest", 1),
					ScenarioExtensions.SaysOneOf("player",
						"Um... you are a different one? Okay, what's the cost?".ToPlayerLine("1_lets_upgrade", () => new DialogLine[]
						{
							ScenarioExtensions.Animates("laughingChest", 11),
							ScenarioExtensions.Says("laughingChest", "Depends, shiny-head. Look.", "2_response_y1_look", 1.5f, true, SoundType.Custom2),
							ScenarioExtensions.Animates("laughingChest", 1),
							ShortSilence,
							ScenarioExtensions.Animates("laughingChest", 11),
							ScenarioExtensions.Says("laughingChest", "I Cast in Gold your favourite boomstick and it stays with you forever.", "3_response_y2_cast", 2.1f, true, SoundType.Custom1),
							ScenarioExtensions.Animates("laughingChest", 1),
							ShortSilence,
							ScenarioExtensions.Animates("laughingChest", 11),
							ScenarioExtensions.Says("laughingChest", "Armor as well.", "4_response_y3_armor", 1.1f, true, SoundType.Custom2),
							ScenarioExtensions.Animates("laughingChest", 1),
							RestoreCamera,
							UnskippableShortSilence,
							StartGoldUpgrade,
							ForceEnd
						}),
						"No way in hell I'd trust a chest like you.".ToPlayerLine("2_lets_not_upgrade", () => new DialogLine[]
						{
							ShortSilence,
							ScenarioExtensions.Animates("laughingChest", 11),
							ScenarioExtensions.Says("laughingChest", "Oh, c'mon, don't be such a wuss!", "5_response_bye", 1.5f, true, SoundType.Custom3),
							ScenarioExtensions.Animates("laughingChest", 1)
						}))
				}),

				ScenarioExtensions.Animates("laughingChest", 11),
				ScenarioExtensions.Says("laughingChest", "How 'bout some Casting, eh?", "6_hey", 0.5f, true, SoundType.Custom1),
				ScenarioExtensions.GetsCameraFocus("laughingChest"),
				ScenarioExtensions.Animates("laughingChest", 1),
				ScenarioExtensions.SaysOneOf("player",
					"Yup.".ToPlayerLine("3_lets_upgrade", true, () => new DialogLine[]
					{
						ScenarioExtensions.Animates("laughingChest", 11),
						ScenarioExtensions.Says("laughingChest", "Shiny gold!", "7_shiny_gold", 1f, true, SoundType.Custom2),
						ScenarioExtensions.Animates("laughingChest", 1),
						RestoreCamera,
						UnskippableShortSilence,
						StartGoldUpgrade,
						ForceEnd
					}),
					"Nah, not now.".ToPlayerLine("4_lets_not_upgrade", true, () => new DialogLine[]
					{
						ShortSilence,
						ScenarioExtensions.Animates("laughingChest", 11),
						ScenarioExtensions.Says("laughingChest", "Scrooge.", "8_bye", 0.5f, true, SoundType.Custom3),
						ScenarioExtensions.Animates("laughingChest", 1)
					}))
			);
		}

		/// <summary>
		/// A single fixed line from townDoor2, with no condition and no choice.
		/// </summary>
		private static void AddTownDoor2(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDoor2,
				ScenarioExtensions.Says("townDoor2", "Holy Sigil, is that furry demon spawn still there?", "demon_cat", 2f)
			);
		}

		/// <summary>
		/// A single fixed line for the cat. Its Greedfort counterpart is AddGreedfortCat,
		/// registered under TownCat_AM.
		/// </summary>
		private static void AddCat(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownCat,
				ScenarioExtensions.Says("cat", "Meow?...", "meow", 1.5f)
			);
		}

		/// <summary>
		/// Two townDoor3 lines separated by ShortSilence, each with its own SoundType, so the two
		/// lines use different sound choices.
		/// </summary>
		private static void AddTownDoor3(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDoor3,
				ScenarioExtensions.Says("townDoor3", "Bwa-ha-ha, take that, old hag, you can never hide from cats!", "funny_af_every_time", 1.4f, true, SoundType.Custom1),
				ShortSilence,
				ScenarioExtensions.Says("townDoor3", "C’mere you fluffy raskal, you’ve earned a snack.", "cat_earned_snacks", 2f, true, SoundType.Custom2)
			);
		}
		
		private static void AddSquid(DialogRepository repo)
		{
			// FishTouched is the only flag this scene reads, and it is written only by this
			// scene's default branch.
			var compareTouchedFish = Condition(() => Player.Knowledge.Dialogs.Circus.FishTouched);
			
			// On the first visit, the default single-option choice releases hero movement and sets
			// FishTouched = true. Every later visit takes the branch above, whose lone option ends
			// with ForceEnd. Neither path has a second option, so the player's only choice is the
			// one listed.
			repo.AddStageDialogScenario(
				DialogScenarioId.TownSquid,
				compareTouchedFish.Then(() => new DialogLine[]
				{
					ScenarioExtensions.SaysOneOf("player",
						"My hands stink again.".ToPlayerLine("hands_stink_again", () => new DialogLine[]
						{
							ShortSilence,
							ScenarioExtensions.Says("imp", "You don't learn from your mistakes, do you..?", "you_dont_learn_huh", 2f, true),
							ForceEnd
						}))
				}),
				
				ScenarioExtensions.SaysOneOf("player",
					"Now my hands stink.".ToPlayerLine("hands_stink", () => new DialogLine[]
					{
						ReleaseHeroMovement,
						Knowledge(x => x.Dialogs.Circus.FishTouched = true),
						ShortSilence,
						ScenarioExtensions.Says("imp", "Well, what else did you expect..?", "what_else_did_you_expect", 2f)
					})));
		}

		private static void AddDrunkard2(DialogRepository repo)
		{
			// Same confession threshold as the other town scenes. Once it is passed, the joke
			// replaces the complaint about the Brotherhood.
			var compareConfessed = Condition(() => Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen);

			repo.AddStageDialogScenario(
				DialogScenarioId.TownDrunkard2,
				compareConfessed.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("drunkhard2", "What is the difference between a dog and a fox?", "joke_start", 2.2f, true, SoundType.Custom3),
					ShortSilence,
					ScenarioExtensions.Says("drunkhard2", "About five drinks.", "joke_end", 1.4f, true, SoundType.Custom4),
					ScenarioExtensions.SaysOneOf("player",
						"I hate it.".ToPlayerLine("joke_player_response_n", () => new DialogLine[]
						{
							ShortSilence,
							ScenarioExtensions.Says("imp", "And I love it.", "joke_imp_response_y", 0.6f)
						}),
						"I love it.".ToPlayerLine("joke_player_response_y", () => new DialogLine[]
						{
							ShortSilence,
							ScenarioExtensions.Says("imp", "And I hate it.", "joke_imp_response_n", 0.6f)
						})),
					ForceEnd
				}),
				
				ScenarioExtensions.Says("drunkhard2", "Damned Brotherhood... *hic* How did my shop 'violate' their rules?!", "lights_n_clowns", 1.5f, true, SoundType.Custom1),
				ShortSilence,
				ScenarioExtensions.Says("drunkhard2", "Damn clowns...", "damn_clowns", 2f, true, SoundType.Custom2),
				ShortSilence
			);
		}

		/// <summary>
		/// Has no condition, so the three petting options stay available on every visit. Each
		/// option releases hero movement, plays a dog line with a different SoundType, creates a
		/// PetTheDog achievement update with amount 1 tagged "x1", "x2" or "x3" to match the
		/// option, and ends with ImpSquints(false).
		/// </summary>
		private static void AddDog(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDog,
				ScenarioExtensions.Says("imp", "Uh, don't touch that thing.", "imp_dislikes", 1.3f),
				ScenarioExtensions.SaysOneOf("player",
					"*Pet the dog*".ToPlayerLine("pet_the_dog", () => new DialogLine[]
					{
						ReleaseHeroMovement,
						ShortSilence,
						ScenarioExtensions.Says("dog", "*happy doggo noises*", "happy_petted_dog", 1.5f, true, SoundType.Custom1),
						Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.PetTheDog, 1).AddAchievementParameterToAdd("x1")),
						ImpSquints(false)
					}),
					"*Pet the dog x2*".ToPlayerLine("pet_the_dog_x2", () => new DialogLine[]
					{
						ReleaseHeroMovement,
						ShortSilence,
						ScenarioExtensions.Says("dog", "*very happy doggo noises*", "happy_petted_dog_x2", 1.5f, true, SoundType.Custom2),
						Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.PetTheDog, 1).AddAchievementParameterToAdd("x2")),
						ImpSquints(false)
					}),
					"*Pet the dog x3*".ToPlayerLine("pet_the_dog_x3", () => new DialogLine[]
					{
						ReleaseHeroMovement,
						ShortSilence,
						ScenarioExtensions.Says("dog", "*the happiest doggo noises*", "happy_petted_dog_x3", 1.5f, true, SoundType.Custom3),
						Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.PetTheDog, 1).AddAchievementParameterToAdd("x3")),
						ImpSquints(false)
					}))
			);
		}

		private static void AddDrunkard1(DialogRepository repo)
		{
			// Same confession threshold as AddTownWindow1. The check is re-created here rather
			// than shared.
			var compareConfessed = Condition(() => Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen);
			
			// The branch and the default path both mix two speakers, drunkhard1 and townDoor4.
			// ForceEnd in the branch keeps the older argument below from playing after the joke.
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDrunkard1,
				compareConfessed.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("drunkhard1", "You can consider yourself lucky in life, if the cognac you drink is older than the woman that you’re sleeping with.", "sad_drunko_joke", 3.2f, true, SoundType.Custom1),
					ShortSilence,
					ScenarioExtensions.Says("townDoor4", "I heard that! You are so sleeping on the couch tonight!", "angry_wife_2", 1.9f, true, SoundType.Custom1),
					ForceEnd
				}),
				ScenarioExtensions.Says("townDoor4", "Why’d ya marry me if you're always drunk?!", "angry_wife_1", 2.1f, true, SoundType.Custom2),
				ShortSilence,
				ScenarioExtensions.Says("drunkhard1", "Beauty is in the eye of the beer holder, dear.", "sad_drunko_1", 1.5f, true, SoundType.Custom3),
				ShortSilence,
				ScenarioExtensions.Says("drunkhard1", "...Please, may I come in now?", "sad_drunko_2", 1.2f, true, SoundType.Custom2)
			);
		}

		/// <summary>
		/// Performs the world switch once the Midget Caves boss is defeated. It has no spoken
		/// lines, only a quest update and activation changes.
		/// </summary>
		private static void AddGreedfortSetupAfterMorzokDefeated(DialogRepository repo)
		{
			// The quest check passes only when neither AcrobatsSavedSeen nor WagonPlanSeen is set.
			// For example, AcrobatsSavedSeen = false and WagonPlanSeen = true fails it, so the
			// quest step is not changed.
			System.Func<bool> compareMorzokNotDefeated = Condition(() => !Player.Knowledge.Dialogs.MidgetCaves.BossDefeated),
				compareHaventSeenAcrobatsOrMagicianPlan = Condition(() =>
					!Player.Knowledge.Dialogs.Circus.AcrobatsSavedSeen &&
					!Player.Knowledge.Dialogs.Circus.WagonPlanSeen);

			// The order of steps matters. The first branch ends the scenario with ForceEnd while
			// the boss is still alive, so nothing below runs. The quest branch has no ForceEnd, so
			// the activation steps still follow it. Each before-caves group is permanently
			// deactivated next to its after-Morzok counterpart being activated: dialogs, town
			// NPCs, NPCs and objects. Added to those are the cave transfer, laughingChest,
			// scaredMagicianDialog and zooDoor.
			repo.AddStageDialogScenario(
				DialogScenarioId.GreedfortSetupAfterMorzokDefeated,
				compareMorzokNotDefeated.Then(() => new DialogLine[] { ForceEnd }),
				compareHaventSeenAcrobatsOrMagicianPlan.Then(() => new DialogLine[] { SetQuestStep(QuestId.UnclesTask, QuestStepId.ReportToBeastMasterAboutSaved) }),
				ScenarioExtensions.DeactivatesPermanently("dialogsBeforeMidgetCaves"),
				ScenarioExtensions.DeactivatesPermanently("transferToMidgetCaves"),
				ScenarioExtensions.Activates("dialogsAfterMorzokDefeated"),
				ScenarioExtensions.DeactivatesPermanently("townNPCBeforeCaves"),
				ScenarioExtensions.Activates("townNPCAfterMorzokDefeated"),
				ScenarioExtensions.DeactivatesPermanently("npcBeforeCaves"),
				ScenarioExtensions.Activates("npcAfterMorzokDefeated"),
				ScenarioExtensions.DeactivatesPermanently("objectsBeforeCaves"),
				ScenarioExtensions.Activates("objectsAfterMorzokDefeated"),
				ScenarioExtensions.Activates("laughingChest"),
				ScenarioExtensions.DeactivatesPermanently("scaredMagicianDialog"),
				ScenarioExtensions.Disappears("zooDoor", false)
			);
		}

		/// <summary>
		/// Runs its changes only when PaperDragonDefeated is true and
		/// FirstWitchhunterStorgzDefeated is false. For example, with the dragon defeated and the
		/// witchhunter not yet defeated, both guards fail and the five deactivations plus raidDoor
		/// run.
		/// </summary>
		private static void AddGreedfortSetupAfterPapperDragonDefeated(DialogRepository repo)
		{
			// Both conditions are guards that end the scenario. Their order in the call below does
			// not change the outcome, since either one alone stops it.
			System.Func<bool> compareDragonNotDefeated = Condition(() => !Player.Knowledge.Dialogs.UndefeatableChallenge.PaperDragonDefeated),
				compareWitchhunterDefeated = Condition(() => Player.Knowledge.Dialogs.Raid.FirstWitchhunterStorgzDefeated);

			// zooDoor was already made to disappear by the after-Morzok setup. Here it is also
			// deactivated permanently, along with oldSailor, which stops the trader scene's host
			// object, and the arena, wagon and kid objects.
			repo.AddStageDialogScenario(
				DialogScenarioId.GreedfortSetupAfterPaperDragonDefeated,
				compareWitchhunterDefeated.Then(() => new DialogLine[] { ForceEnd }),
				compareDragonNotDefeated.Then(() => new DialogLine[] { ForceEnd }),
				ScenarioExtensions.DeactivatesPermanently("oldSailor"),
				ScenarioExtensions.DeactivatesPermanently("arenaDoor"),
				ScenarioExtensions.DeactivatesPermanently("wagonDoor"),
				ScenarioExtensions.DeactivatesPermanently("zooDoor"),
				ScenarioExtensions.DeactivatesPermanently("kid_afterMorzok"),
				ScenarioExtensions.Activates("raidDoor")
			);
		}

		/// <summary>
		/// The after-Morzok squid scene offers a single option and, unlike AddSquid, neither reads
		/// nor writes FishTouched, so it plays the same way every time.
		/// </summary>
		private static void AddGreedfortSquid(DialogRepository repo)
		{
			// ReleaseHeroMovement comes first in the option, as in the other scenes where the
			// player interacts with an object.
			repo.AddStageDialogScenario(
				DialogScenarioId.Squid_AM,
				ScenarioExtensions.SaysOneOf("player",
					"I'm sticking my hand in it.".ToPlayerLine("hand_stick", () => new DialogLine[]
					{
						ReleaseHeroMovement,
						ShortSilence,
						ScenarioExtensions.Says("imp", "If it was a spittoon, would you dive elbow deep in it too?", "spitoon_ref", 2f)
					}))
			);
		}

		/// <summary>
		/// One unconditional imp line under TownWindow_AM. It has no stage check, unlike
		/// AddTownWindow1.
		/// </summary>
		private static void AddGreedfortWindow(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownWindow_AM,
				ScenarioExtensions.Says("imp", "You know, after those caves I feel like Greedfort ain't that bad.", "not_bad", 2.8f)
			);
		}

		/// <summary>
		/// Unconditional exchange between the imp and greedfortDoor under TownDoor1_AM.
		/// </summary>
		private static void AddGreedfortDoor1(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDoor1_AM,
				ScenarioExtensions.Says("imp", "Greedfort, we're back and kickin'!", "we_r_back", 1.8f),
				ShortSilence,
				ScenarioExtensions.Says("greedfortDoor", "I'm sooooo glad for you!", "so_glad", 1.4f)
			);
		}

		/// <summary>
		/// Uses the key "we_r_back", which AddGreedfortDoor1 also passes for the imp's line.
		/// </summary>
		private static void AddGreedfortCat(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownCat_AM,
				ScenarioExtensions.Says("cat_afterMorzok", "Purrrr!", "we_r_back", 1.8f, true, SoundType.Custom1),
				ShortSilence
			);
		}

		/// <summary>
		/// Two fixed lines from drunkhard2_afterMorzok, each followed by ShortSilence, with no
		/// branch or choice.
		/// </summary>
		private static void AddGreedfortDrunkard2(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDrunkard2_AM,
				ScenarioExtensions.Says("drunkhard2_afterMorzok", "Why did they had to burn my potion shop?", "every_day", 2f, true, SoundType.Custom4),
				ShortSilence,
				ScenarioExtensions.Says("drunkhard2_afterMorzok", "Damn you, Brotherhood!", "damn_city", 1.5f, true, SoundType.Custom1),
				ShortSilence
			);
		}

		/// <summary>
		/// Two options, both releasing hero movement and ending the dog line with
		/// ImpSquints(false). Unlike AddDog, neither option creates an achievement update. The
		/// "don't pet" option reuses the "happy_petted_dog_x2" key for its own dog line.
		/// </summary>
		private static void AddGreedfortDog(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDog_AM,
				ScenarioExtensions.Says("imp", "Why are you keep getting back to that... <i>thing</i>?", "imp_dislikes", 1.3f),
				ScenarioExtensions.SaysOneOf("player",
					"*Pet the dog*".ToPlayerLine("pet_the_dog", () => new DialogLine[]
					{
						ReleaseHeroMovement,
						ShortSilence,
						ScenarioExtensions.Says("dog_after_morzok", "Woof!", "happy_petted_dog", 1.5f, true, SoundType.Laugh),
						ImpSquints(false)
					}),
					"*Don't pet the dog*".ToPlayerLine("not_pet_the_dog", () => new DialogLine[]
					{
						ReleaseHeroMovement,
						ShortSilence,
						ScenarioExtensions.Says("dog_after_morzok", "*sad doggo noises*", "happy_petted_dog_x2", 1.5f, true, SoundType.Custom4),
						ImpSquints(false),
						ShortSilence,
						ScenarioExtensions.Says("imp", "Atta boy.", "atta_boy", 0.7f)
					}))
			);
		}

		/// <summary>
		/// The wife's reply is spoken by townDoor4 with the key "angry_wife_2" and
		/// SoundType.Custom1, the same speaker, key and sound as the confessed branch of
		/// AddDrunkard1.
		/// </summary>
		private static void AddGreedfortDrunkard1(DialogRepository repo)
		{
			repo.AddStageDialogScenario(
				DialogScenarioId.TownDrunkard1_AM,
				ScenarioExtensions.Says("drunkhard1_afterMorzok", "Not my fault you don't have enough money for a sober amulet license!", "no_amulet", 2.9f, true, SoundType.Custom2),
				ShortSilence,
				ScenarioExtensions.Says("townDoor4", "We'd have enough if you weren't spending it all on booze! Now get lost!", "angry_wife_2", 1.9f, true, SoundType.Custom1)
			);
		}
	}
}
