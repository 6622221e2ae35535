/*
 * Registers the staged dialog scenarios for an old sailor's quest in the fishermen town, together
 * with three one-shot interactions in the town hall: a portrait, a gold stand and a skull stand.
 * Quest progress lives in one shared value, Player.Knowledge.Dialogs.FishermenTown.Stage. The
 * first sailor dialog moves it from WantsToTalk to Talked and then to Deal. The thief encounter
 * reads it and writes Helped, Killed or NoHelped, and the reward dialog branches on those three
 * values. Each scenario's Condition lambdas read Stage, while Knowledge lines write it, so where a
 * Knowledge write sits relative to a Condition check decides which branch the player gets.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using CodeBase.Data.Knowledge.Dungeons.FishermenTown;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using CodeBase.Gameplay.Quests;
using DG.Tweening;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using EltaDex.Dialogs;
using static Assets.Entitas.CreateEntity;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
	public class OldSailorsQuest
	{
		/// <summary>
		/// Adds all six scenarios to the repository under their DialogScenarioId keys, such as
		/// FisherTownSailorSaviour and FisherTownHallPicture.
		/// </summary>
		public static void AddTo(DialogRepository repo)
		{
			AddFisherTownSailorSaviour(repo);
			AddFisherTownHallSailorFriend(repo);
			AddFisherTownSailorSaviourWithReward(repo);
			AddFisherTownHallPicture(repo);
			AddFisherTownHallStandWithGold(repo);
			AddFisherTownHallStandWithSkull(repo);
		}
		
		/// <summary>
		/// Adds the first conversation with the sailor. It branches three ways on Stage and is the
		/// only place that moves Stage out of WantsToTalk.
		/// </summary>
		private static void AddFisherTownSailorSaviour(DialogRepository repo)
		{
			// Each of the three conditions compares Stage with a different value, so at most one
			// of them matches. For any other stage, such as Helped, none match, and only the
			// leading silences and the camera focus play.
			var repeat = (
				MetFirstTime: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.WantsToTalk),
				Talked: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.Talked),
				MadeADeal: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.Deal)
			);
			
			// On the first meeting, Stage becomes Talked before the second choice is offered.
			// Declining at that point still moves the next visit into the shorter Talked branch.
			// Declining the first choice leaves WantsToTalk, so the full intro plays again. Both
			// accepting paths set Deal and the FindOldSailorsBrother quest step before
			// ProgressSaves, so the accepted quest is included in that save.
			repo.AddStageDialogScenario(FisherTownSailorSaviour,
				ShortSilence,
				ShortSilence,
				ScenarioExtensions.GetsCameraFocus("oldSailor"),
				ShortSilence,
				repeat.MetFirstTime.Then(() => new DialogLine[]
				{
					HeroMovesTo(1),
					ShortSilence,
					ScenarioExtensions.Says("oldSailor", "...Jankooo! Kraken bite that darned boy!", "intro_1", 2.8f),
					ShortSilence,
					ScenarioExtensions.Says("imp", "What's up with you?", "intro_1", 2.2f),
					ShortSilence,
					ScenarioExtensions.SaysOneOf("player",
						ScenarioExtensions.ToPlayerLine("Who are you looking for?.", "1_y", () => new DialogLine[]
						{
							ScenarioExtensions.Says("oldSailor", "My halfwit brother!", "1_y_lore_1", 1.4f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "I went back 'ere to this damn place just to find him!", "1_y_lore_2", 2.1f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "And that darn eejit wandered off while I was resupplying!", "1_y_lore_3", 2.6f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "And me old leg ain't helping fighting those bastards!", "1_y_lore_4", 2.1f),
							Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Talked),
							
							ScenarioExtensions.SaysOneOf("player",
								ScenarioExtensions.ToPlayerLine("Hey, everything is going to be okay. I'll find your brother.", "2_y", () => new DialogLine[]
								{
									Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Deal),
									SetQuestStep(QuestId.OldSailorsTask, QuestStepId.FindOldSailorsBrother),
									ScenarioExtensions.Says("oldSailor", "You better, Sea bless your soul.", "2_y_praise", 2.6f),
									ProgressSaves,
									ShortSilence,
									ForceEnd
								}),
								ScenarioExtensions.ToPlayerLine("I don't have time for this.", "2_y_skip", () => new DialogLine[]
								{
									ShortSilence,
									ForceEnd
								})
							)
						}),
						ScenarioExtensions.ToPlayerLine("I don't have time for this.", "1_skip", () => new DialogLine[]
						{
							ShortSilence,
							ForceEnd
						})
					)
				}),
				
				repeat.Talked.Then(() => new DialogLine[]
				{
					HeroMovesTo(1),
					ShortSilence,
					ScenarioExtensions.Says("oldSailor", "If ya still here you might as well look for him!", "intro_2", 2.1f),
					ShortSilence,
					ScenarioExtensions.SaysOneOf("player",
						ScenarioExtensions.ToPlayerLine("Okay-okay, I'll find him!", "3_y", () => new DialogLine[]
						{
							Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Deal),
							ScenarioExtensions.Says("oldSailor", "You better! Just bring him to me, alright, son?", "3_y_praise", 2.6f),
							SetQuestStep(QuestId.OldSailorsTask, QuestStepId.FindOldSailorsBrother),
							ProgressSaves,
							ShortSilence,
							ForceEnd
						}),
						ScenarioExtensions.ToPlayerLine("I don't have time for this.", "3_y_skip", () => new DialogLine[]
						{
							ShortSilence,
							ForceEnd
						})
					)
				}),
				
				repeat.MadeADeal.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("oldSailor", "Did you find my brother?", "intro_3", 1.8f),
					Silence,
					ScenarioExtensions.Says("oldSailor", "No?! How the hell could you forget?!", "intro_3_1", 2.5f),
					ForceEnd
				})
				
			);
		}
#region picture
		/// <summary>
		/// Rotates the hall portrait and reveals a door. A guard at the front makes the reveal play
		/// only once per save state.
		/// </summary>
		private static void AddFisherTownHallPicture(DialogRepository repo)
		{
			// The PortraitRotated flag is written near the end of the scenario. On any later
			// trigger this guard matches first and jumps straight to ForceEnd, so the cupboard and
			// door changes are not repeated.
			var skip = new
			{
				PortraitRotated = Condition(() => Player.Knowledge.Dialogs.FishermenTown.PortraitRotated)
			};
			// The silence after the Executes line takes an argument of 1, which matches the
			// rotation tween's 1-second duration. This lets the turn play out before the camera is
			// restored and the door is activated.
			repo.AddStageDialogScenario(FisherTownHallPicture,
				skip.PortraitRotated.Then(() => new DialogLine[]
				{
					ForceEnd
				}),
				
				ScenarioExtensions.GetsCameraFocus("picture"),
				ScenarioExtensions.PlaysAudio("picture", "picture_turn"),
				ScenarioExtensions.Executes("picture", x =>
				{
					// DOTween animates the portrait's rotation toward zero Euler angles over 1
					// second. The call starts the tween and returns without waiting for it to
					// finish.
					x.transform.DORotate(Vector3.zero, 1f);
				}),
				UnscaledSilenceFor(1),
				RestoreCamera,
				ScenarioExtensions.Activates("door"),
				ScenarioExtensions.DeactivatesPermanently("cupboard"),
				ScenarioExtensions.PlaysAudio("door", "cabinet_move"),
				
				Knowledge(x => x.Dialogs.FishermenTown.PortraitRotated = true),
				ShortSilence,
				ForceEnd
			);
		}
#endregion
#region gold
		/// <summary>
		/// Gives 1000 gold from the "gold" stand. The stand object is then deactivated permanently.
		/// </summary>
		private static void AddFisherTownHallStandWithGold(DialogRepository repo)
		{
			// The gold is granted before the deactivation and before the camera is restored. The
			// hero walks to the stand first with HeroMovesTo(1).
			repo.AddStageDialogScenario(FisherTownHallStandWithGold,
				ScenarioExtensions.GetsCameraFocus("gold"),
				HeroMovesTo(1),
				ScenarioExtensions.GivesGold("gold", 1000),
				ScenarioExtensions.DeactivatesPermanently("gold"),
				ShortSilence,
				RestoreCamera,
				ForceEnd
			);
		}
#endregion
#region skull
		/// <summary>
		/// Hands the player the GoldenSkull item from the skull stand. The glass case is moved
		/// during a blackout.
		/// </summary>
		private static void AddFisherTownHallStandWithSkull(DialogRepository repo)
		{
			// Blackout comes before the Executes line, so the glass jumps to its new pose while
			// the screen is dark and no sudden snap is visible.
			repo.AddStageDialogScenario(FisherTownHallStandWithSkull,
				ScenarioExtensions.GetsCameraFocus("skull"),
				HeroMovesTo(1),
				Blackout,
				ScenarioExtensions.Executes("glass", x =>
				{
					// The glass is moved by setting its transform directly rather than through a
					// tween, so the change happens in a single frame.
					var glass = x.transform;
					// The position is local to the glass's parent: 1 unit along x and 0.2 units
					// down.
					glass.localPosition = new Vector3(1, -0.2f, 0);
					// The rotation is set in world space, a 90-degree turn about z that lays the
					// glass on its side.
					glass.eulerAngles = new Vector3(0, 0, 90);
				}),
				ShortSilence,
				ShortSilence,
				ScenarioExtensions.Gives("skull", ItemPrototypeId.GoldenSkull),
				RestoreCamera,
				ScenarioExtensions.DeactivatesPermanently("skull"),
				ShortSilence,
				ForceEnd
			);
		}
#endregion
		
		/// <summary>
		/// Adds the thief encounter in the treasury. Its outcome sets the Stage that the reward
		/// dialog later branches on.
		/// </summary>
		private static void AddFisherTownHallSailorFriend(DialogRepository repo)
		{
			// CantTalk is the exact negation of CanTalk, and HasntQuest is the exact negation of
			// HasQuest. For any Stage, exactly one of each pair holds. CanTalk covers WantsToTalk,
			// Talked and Deal, which means the player has met the sailor but the thief's fate is
			// not yet settled.
			var If = (
				HasQuest: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.Deal),
				HasntQuest: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage != OldSailorDialogStage.Deal),
				CanTalk: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.Talked || Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.WantsToTalk || Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.Deal),
				CantTalk: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage != OldSailorDialogStage.Talked && Player.Knowledge.Dialogs.FishermenTown.Stage != OldSailorDialogStage.WantsToTalk && Player.Knowledge.Dialogs.FishermenTown.Stage != OldSailorDialogStage.Deal)
			);
			
			// The CanTalk branch permanently removes the first "oldSailor" object as the scene
			// starts. Every ending of this branch writes Stage as Helped, Killed or NoHelped,
			// which moves later triggers into the CantTalk fallback. "oldSailorWithReward" is
			// activated only on paths guarded by HasQuest. Without an accepted quest, the reward
			// scenario's sailor never appears from here.
			repo.AddStageDialogScenario(FisherTownHallSailorFriend,
				If.CanTalk.Then(() => new DialogLine[]
				{
					ScenarioExtensions.GetsCameraFocus("CameraFocus"),
					ScenarioExtensions.DeactivatesPermanently("oldSailor"),
					ScenarioExtensions.Says("thief", "Damn, it's village's treasury! Here supposed to be treasures!", "intro_1", 2.1f),
					ShortSilence,
					HeroMovesTo(1),
					ShortSilence,
					ScenarioExtensions.Says("imp", "Ahem.", "intro_1", 1.7f),
					ScenarioExtensions.Shouts("thief", "<shakeall a=0.5>AHHH!</shakeall>", "intro_2", 0.9f),
					ShortSilence,
					ScenarioExtensions.Shouts("thief", "Don't kill me! I'm just hiding here!", "intro_3", 1.9f),
					ShortSilence,
					ScenarioExtensions.Says("imp", "Ri-ight. And totally not stealing village's gold.", "intro_2", 1.7f),
					ScenarioExtensions.SaysOneOf("player",
						If.HasQuest.Then(() =>
							ScenarioExtensions.ToPlayerLine("I don't care what you're doing here. Do you know the old sailor? He was looking for his friend. (Bring him to Old Sailor)", "01_quest_taken_helped", () => new DialogLine[]
							{
								Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Helped),
								ScenarioExtensions.Says("thief", "Oh. Oh he would, that old skunk.", "01_qt_helped_1", 1.6f),
								ShortSilence,
								ScenarioExtensions.Says("thief", "And to be fair, I thought I was done for.", "01_qt_helped_2", 1.7f),
								ShortSilence,
								ScenarioExtensions.Says("thief", "Thank you.", "01_qt_helped_3", 1.1f),
								ShortSilence,
								Blackout,
								ScenarioExtensions.DeactivatesPermanently("thief"),
								ScenarioExtensions.Activates("oldSailorWithReward"),
								SetQuestStep(QuestId.OldSailorsTask, QuestStepId.TakeRewardOldSailorsBrother),
								ShortSilence,
								ProgressSaves,
								ForceEnd
							})
						),
						
						If.HasntQuest.Then(() =>
							ScenarioExtensions.ToPlayerLine("Who are you anyway?", "01_quest_nottaken_01", () => new DialogLine[]
							{
								Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Helped),
								ScenarioExtensions.Says("thief", "Just a honest fisherman!", "01_qnt_intro_1", 1.6f),
								ShortSilence,
								ScenarioExtensions.Says("thief", "And I thought I was done for! Thank you!", "01_qnt_intro_2", 1.7f),
								ShortSilence,
								ScenarioExtensions.SaysOneOf("player",
									If.HasQuest.Then(() =>
										ScenarioExtensions.ToPlayerLine("You have nothing to fear, on the way here I killed all the monsters.  (Bring him to Old Sailor)", "02_quest_nottaken_01", () => new DialogLine[]
										{
											Execute(_ =>
											{
												// Records the brother under the Pacifist
												// achievement. The other non-lethal endings do the
												// same.
												CreateEntity.AsAchievementUpdate(AchievementTypeId.Pacifist).AddAchievementParameterToAdd("OldSailorsBrother");
											}),
											Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Helped),
											ScenarioExtensions.Says("thief", "Thank you! I owe you a big one!", "02_qnt_thanks_1", 1.5f),
											ShortSilence,
											Blackout,
											ScenarioExtensions.DeactivatesPermanently("thief"),
											ScenarioExtensions.DropsGold("thief", 200),
											ShortSilence,
											ProgressSaves,
											ForceEnd
										})
									),
									
									ScenarioExtensions.ToPlayerLine("Whatever you've found here, it's mine now. (Kill him)", "02_kill", () => new DialogLine[]
									{
										Blackout,
										Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Killed),
										ScenarioExtensions.DeactivatesPermanently("thief"),
										ScenarioExtensions.DeactivatesPermanently("thiefNearWithOldSailor"),
										Execute(_ =>
										{
											// This kill path also permanently removes
											// "thiefNearWithOldSailor", so the brother never
											// stands beside the sailor afterwards. It then records
											// the brother under Exterminator instead of Pacifist.
											CreateEntity.AsAchievementUpdate(AchievementTypeId.Exterminator).AddAchievementParameterToAdd("OldSailorsBrother");
										}),
										ScenarioExtensions.Drops("thief", ItemPrototypeId.Emerald),
										
										ScenarioExtensions.Activates("corpseThief"),
										ScenarioExtensions.Says("imp", "What the hell, man?!", "02_kill_wtf", 2.1f, false),
										ProgressSaves,
										ForceEnd
									}),
									
									ScenarioExtensions.ToPlayerLine("I thought you were in trouble, but you're here just to sate your greed. You're on your own to get out of here. (Leave him)", "02_skip", () => new DialogLine[]
									{
										Execute(_ =>
										{
											CreateEntity.AsAchievementUpdate(AchievementTypeId.Pacifist).AddAchievementParameterToAdd("OldSailorsBrother");
										}),
										Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.NoHelped),
										ProgressSaves,
										ShortSilence,
										ForceEnd
									})
								)
							})
						),
						
						ScenarioExtensions.ToPlayerLine("Whatever you've found here, it's mine now. (Kill him)", "01_kill", () => new DialogLine[]
						{
							Blackout,
							If.HasQuest.Then(() => new DialogLine[]
							{
								ScenarioExtensions.Activates("oldSailorWithReward"),
								SetQuestStep(QuestId.OldSailorsTask, QuestStepId.WhatHappenedWithOldSailorsBrother)
							}),
							Execute(_ =>
							{
								// The HasQuest check above runs before the Knowledge line that
								// sets Killed. Once Killed is written, Stage is no longer Deal and
								// HasQuest would fail. Reversing the order would skip activating
								// the reward sailor and the WhatHappenedWithOldSailorsBrother
								// step.
								CreateEntity.AsAchievementUpdate(AchievementTypeId.Exterminator).AddAchievementParameterToAdd("OldSailorsBrother");
							}),
							Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.Killed),
							ScenarioExtensions.DeactivatesPermanently("thief"),
							ScenarioExtensions.DeactivatesPermanently("thiefNearWithOldSailor"),
							ScenarioExtensions.Drops("thief", ItemPrototypeId.Emerald),
							ScenarioExtensions.Activates("corpseThief"),
							ScenarioExtensions.Says("imp", "What the hell, man?!", "01_kill_wtf_1", 2.1f, false),
							ProgressSaves,
							ForceEnd
						}),
						
						ScenarioExtensions.ToPlayerLine("I thought you were in trouble, but you're here just to sate your greed. You're on your own to get out of here. (Leave him)", "01_skip", () => new DialogLine[]
						{
							Execute(_ =>
							{
								// The HasQuest check below also comes before the write of
								// NoHelped, for the same reason: the write would hide the Deal
								// stage. With the quest, the sailor gets "oldSailorWithReward"
								// without his brother beside him.
								CreateEntity.AsAchievementUpdate(AchievementTypeId.Pacifist).AddAchievementParameterToAdd("OldSailorsBrother");
							}),
							If.HasQuest.Then(() => new DialogLine[]
							{
								ScenarioExtensions.Activates("oldSailorWithReward"),
								ScenarioExtensions.DeactivatesPermanently("thiefNearWithOldSailor"),
								SetQuestStep(QuestId.OldSailorsTask, QuestStepId.WhatHappenedWithOldSailorsBrother)
							}),
							Knowledge(x => x.Dialogs.FishermenTown.Stage = OldSailorDialogStage.NoHelped),
							ProgressSaves,
							ShortSilence,
							ForceEnd
						})
					)
				}),
				
				If.CantTalk.Then(() => new DialogLine[]
				{
					Execute(_ =>
					{
						// This fallback plays for every stage outside CanTalk, such as after the
						// thief has been helped, killed or left. Each time it plays, it adds the
						// brother to the Pacifist parameters.
						CreateEntity.AsAchievementUpdate(AchievementTypeId.Pacifist).AddAchievementParameterToAdd("OldSailorsBrother");
					}),
					ScenarioExtensions.Says("thief", "Just leave me be, okay?!", "leave_me_alone_3", 2.1f),
					ShortSilence,
					ForceEnd
				})
				
			);
		}
		
		/// <summary>
		/// Adds the closing conversation with the sailor. One of three stage branches plays,
		/// followed by a shared tail that completes the quest.
		/// </summary>
		private static void AddFisherTownSailorSaviourWithReward(DialogRepository repo)
		{
			// The three conditions test distinct Stage values, so at most one branch plays. With
			// any other stage, only the shared tail runs.
			var If = (
				Helped: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.Helped),
				Killed: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.Killed),
				NoHelped: Condition(() => Player.Knowledge.Dialogs.FishermenTown.Stage == OldSailorDialogStage.NoHelped)
			);
			
			// After the chosen branch, the unguarded tail completes OldSailorsTask, blacks out,
			// permanently removes "oldSailorWithReward" and saves. The "And you are next" option
			// does its own quest completion, removal, save and ForceEnd inside the branch instead.
			// The TurtleHead drop appears only on the Killed paths that admit a body, while
			// RespecStone appears only on the Helped path.
			repo.AddStageDialogScenario(FisherTownSailorSaviourWithReward,
				If.Helped.Then(() => new DialogLine[]
				{
					Silence,
					Silence,
					ScenarioExtensions.GetsCameraFocus("oldSailor"),
					ShortSilence,
					ScenarioExtensions.Says("oldSailor", "Thank you for finding my little brother, that moron always finds troubles.", "intro_1", 3.5f),
					ShortSilence,
					ScenarioExtensions.Says("thiefNearWithOldSailor", "More like troubles find me.", "intro_1", 2.3f),
					ShortSilence,
					ScenarioExtensions.Says("oldSailor", "It's not much, but it's all I can give.", "reward_1", 1.5f),
					ScenarioExtensions.Drops("oldSailor", ItemPrototypeId.RespecStone),
					ScenarioExtensions.SaysOneOf("player",
						ScenarioExtensions.ToPlayerLine("Don't worry, old man. Stay safe.", "thanks_1", () => new DialogLine[]
						{
							Execute(_ =>
							{
								// This achievement update is created without an
								// AchievementParameterToAdd, unlike the Pacifist and Exterminator
								// updates in the thief scenario.
								CreateEntity.AsAchievementUpdate(AchievementTypeId.ReturnOldSailorsFriend);
							}),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "Bless your heart, Hero.", "thanks_1", 1.8f)
						})
					)
				}),
				
				If.Killed.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("oldSailor", "Did you find my brother?", "k_1_intro_1", 1.8f),
					ScenarioExtensions.SaysOneOf("player",
						ScenarioExtensions.ToPlayerLine("Yes, and turned him into a corpse. (Tell truth)", "k_1_truth", () => new DialogLine[]
						{
							ScenarioExtensions.Says("oldSailor", "What? No! H-how?..", "k_1_truth_1", 1.6f),
							ShortSilence,
							ScenarioExtensions.SaysOneOf("player", () => new PlayerLine[]
							{
								ScenarioExtensions.ToPlayerLine("Death well deserved - he tried to loot village's treasury.", "k_1_truth_leave", () => new DialogLine[]
								{
									ShortSilence,
									ScenarioExtensions.Says("oldSailor", "My poor foolish brother...", "k_1_truth_leave_1", 1.9f),
									ShortSilence,
									ScenarioExtensions.Says("oldSailor", "Get out of my sight.", "k_1_truth_leave_2", 1.5f)
								}),
								ScenarioExtensions.ToPlayerLine("And you are next. (Kill him)", "k_2_kill", () => new DialogLine[]
								{
									ShortSilence,
									Blackout,
									ScenarioExtensions.Drops("oldSailor", ItemPrototypeId.TurtleHead),
									ScenarioExtensions.DeactivatesPermanently("oldSailorWithReward"),
									ScenarioExtensions.Activates("corpseOldSailor"),
									ScenarioExtensions.Says("imp", "What the hell got into you?!", "k_2_panic_1", 1.7f),
									SetQuestComplete(QuestId.OldSailorsTask),
									ProgressSaves,
									ShortSilence,
									ForceEnd
								})
							})
						}),
						ScenarioExtensions.ToPlayerLine("Yes, but he was already dead. (Lie)", "k_1_lie", () => new DialogLine[]
						{
							ScenarioExtensions.Says("imp", "<shake><i>Sheesh, you're pure evil!</i></shake>", "k_1_lie_intro_1", 1.7f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "My poor fool brother...", "k_1_lie_intro_2", 1.9f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "Damn this village!!!", "k_1_lie_intro_3", 1.3f),
							Silence,
							ScenarioExtensions.Says("oldSailor", "But... at least you found his body.", "k_1_lie_intro_4", 1.7f),
							Silence,
							ScenarioExtensions.Drops("oldSailor", ItemPrototypeId.TurtleHead)
						}),
						ScenarioExtensions.ToPlayerLine("I didn't find anyone (Lie)", "k_1_skip", () => new DialogLine[]
						{
							ScenarioExtensions.Says("oldSailor", "Why didn't the Sea gift him with at least an ounce of brains?", "k_1_skip_1", 2.9f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "But, thank you, you've cleared the path. I'll try to find him nonetheless.", "k_1_skip_2", 2.7f)
						})
					)
				}),
				
				If.NoHelped.Then(() => new DialogLine[]
				{
					ScenarioExtensions.Says("oldSailor", "Did you find my brother?", "nohelp_intro_3", 1.8f),
					ShortSilence,
					ScenarioExtensions.SaysOneOf("player", () => new PlayerLine[]
					{
						ScenarioExtensions.ToPlayerLine("No, couldn't find him anywhere. (Lie)", "nohelp_no", () => new DialogLine[]
						{
							ScenarioExtensions.Says("imp", "<shake><i>Aren't you supposed to be a hero, bud?</i></shake>", "nohelp_no_intro_1", 1.7f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "Where did that poor sod went...", "nohelp_no_intro_1", 1.7f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "But I have to find him, he's family after all.", "nohelp_no_intro_2", 2.7f),
							ShortSilence
						}),
						
						ScenarioExtensions.ToPlayerLine("Yes, but I will not help the thief.", "nohelp_denied", () => new DialogLine[]
						{
							ScenarioExtensions.Says("imp", "He was looting the village's treasury.", "nohelp_denied_explain_1", 2.2f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "What? My brother would never...", "nohelp_denied_intro_1", 1.7f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "*sigh* ...miss the opportunity.", "nohelp_denied_intro_2", 1.5f),
							ShortSilence,
							ScenarioExtensions.Says("oldSailor", "I still have to save him, he's my dumb little brother after all.", "nohelp_denied_intro_3", 2.5f),
							ShortSilence
						})
					})
				}),
				
				SetQuestComplete(QuestId.OldSailorsTask),
				ShortSilence,
				Blackout,
				ScenarioExtensions.DeactivatesPermanently("oldSailorWithReward"),
				ProgressSaves,
				ShortSilence,
				ForceEnd
			);
		}
	}
}
