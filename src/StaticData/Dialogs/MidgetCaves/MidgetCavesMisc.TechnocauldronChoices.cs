/*
 * Defines the player's dialog options, and their scripted results, for a cauldron scene and a
 * delivery pipe in the caves, as PlayerLine values built with ScenarioExtensions and
 * DialogRepository. Each option pairs a spoken text and a key with a lambda that returns an array
 * of dialog steps: speech, silences, imp gestures, item loss or gain, sounds, camera moves and
 * door changes. Knowledge steps write entries into x.Choices.MidgetCaves. The option-array
 * builders take Func<bool> predicates and wrap options in ScenarioExtensions.Then or Else with
 * them. Any conditions are passed in by whoever calls the builders.
 */
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using Data.Knowledge;
using Gameplay.Dialogs.StageDialogs;
using System;
using System.Collections.Generic;
using Choice = CodeBase.Data.Knowledge.Choice;

namespace StaticData.Dialogs.MidgetCaves
{
	public partial class MidgetCavesMisc
	{
		/// <summary>
		/// Goes through the imp's rage-powder realisation, then ends in a nested SaysOneOf with two
		/// replies. Only the kitchen-sabotage reply changes state: it consumes StinkyPowder,
		/// appends BerserksOvercharged, bumps the KitchenSabotage achievement by 1, locks
		/// corridorGuardPointDoor against UnexistingKey and plays the blackout fight scene. The lab
		/// reply is only a short silence.
		/// </summary>
		private PlayerLine GreatIdea() => ScenarioExtensions.ToPlayerLine("Great idea!", "1_yes", () => new[]
		{
			DialogRepository.ShortSilence,
			DialogRepository.ImpAgrees(false),
			ScenarioExtensions.Says("imp", "Like I've ever had any others!", "1_y_yeah", 4f, true),
			DialogRepository.ShortSilence,
			ScenarioExtensions.Says("imp", "...wait!", "1_y_wait", 1f, true),
			DialogRepository.ShortSilence,
			DialogRepository.ImpSquints(false),
			ScenarioExtensions.Says("imp", "I've remembered that puzzled guy from a lab.", "1_y_but_lab", 5f, true),
			DialogRepository.ShortSilence,
			ScenarioExtensions.Says("imp", "He muttered about a 'rage powder', I bet this is the thing.", "1_y_meant_this", 5f, true),
			DialogRepository.ShortSilence,
			ScenarioExtensions.Says("imp", "Looks like we can use it back there at labs if we prefer so.", "1_y_use_later", 5f, true),
			DialogRepository.ShortSilence,
			DialogRepository.ImpOu(false),
			ScenarioExtensions.Says("imp", "You decide!", "1_y_decide", 3f, true),
			DialogRepository.ShortSilence,
			ScenarioExtensions.SaysOneOf("player", () => new[]
			{
				ScenarioExtensions.ToPlayerLine("I like the kitchen sabotage plan!", "2_y", () => new[]
				{
					ScenarioExtensions.PlaysAudio("soundPowderPut"),
					ScenarioExtensions.LosesItem("player", ItemPrototypeId.StinkyPowder),
					DialogRepository.Knowledge(x =>
					{
						// Unlike the AddUnique calls below, this uses a plain Add, so it places no
						// uniqueness guard on BerserksOvercharged.
						x.Choices.MidgetCaves.Add(Choice.BerserksOvercharged);
					}),
					DialogRepository.Execute(_ =>
					{
						// The second argument is the achievement increment, here a single step.
						CreateEntity.AsAchievementUpdate(AchievementTypeId.KitchenSabotage, 1);
					}),
					ScenarioExtensions.Locks("corridorGuardPointDoor", ItemPrototypeId.UnexistingKey),
					ScenarioExtensions.Says("cauldron", "bulb!", "2_y_bulb", 1f, false),
					DialogRepository.ShortSilence,
					DialogRepository.ImpAgrees(false),
					ScenarioExtensions.Says("imp", "Nice! Now let's hide between those shady crates and barrels...", "2_y_hide", 3f, true),
					DialogRepository.ShortSilence,
					ScenarioExtensions.Says("imp", "and watch the treat being served!", "2_y_and_watch", 2f, true),
					DialogRepository.ShortSilence,
					DialogRepository.HeroMovesForwardFor(2f),
					DialogRepository.BlackoutFor(5f),
					DialogRepository.HeroMovesBackFor(0.1f),
					ScenarioExtensions.DeactivatesPermanently("soundCauldron1"),
					ScenarioExtensions.DeactivatesPermanently("soundCauldron2"),
					DialogRepository.SilenceFor(5f),
					ScenarioExtensions.Activates("soundCauldron1"),
					ScenarioExtensions.Activates("soundCauldron2"),
					DialogRepository.ImpSquints(false),
					ScenarioExtensions.Says("imp", "That last servant looks even shorter that the others, don't you think?...", "2_y_even_shorter", 5f, true),
					DialogRepository.ShortSilence,
					ScenarioExtensions.GetsCameraFocus("kitchenDoor"),
					DialogRepository.ShortSilence,
					DialogRepository.Silence,
					DialogRepository.CameraShakes,
					ScenarioExtensions.PlaysAudio("soundOvercharged", "berserk_smashFirst"),
					ScenarioExtensions.Says("kitchenDoor", "*...AAAAAAA!*", "2_y_screams", 2f, true),
					DialogRepository.ShortSilence,
					DialogRepository.CameraShakes,
					DialogRepository.CameraShakes,
					ScenarioExtensions.PlaysAudio("soundOvercharged", "berserk_smash"),
					ScenarioExtensions.Says("kitchenDoor", "...what the?.. aaarrh...", "2_y_wtf", 2f, true),
					DialogRepository.CameraShakes,
					DialogRepository.ShortSilence,
					ScenarioExtensions.Says("kitchenDoor", "*muffled fight sounds*", "2_y_fight", 3f, false),
					DialogRepository.CameraShakes,
					DialogRepository.CameraShakes,
					DialogRepository.CameraShakes,
					DialogRepository.SilenceFor(3f),
					DialogRepository.RestoreCamera,
					DialogRepository.ShortSilence,
					DialogRepository.ImpSnapsFingers(false),
					ScenarioExtensions.Says("imp", "Do you think they'll ask for seconds?", "2_y_seconds", 3f, true),
					DialogRepository.ShortSilence,
				}),
				ScenarioExtensions.ToPlayerLine("Let's check what's in the lab", "1_no", () => new[]
				{
					DialogRepository.ShortSilence,
				}),
			}),
		});

		/// <summary>
		/// An option with no effect beyond a short silence. It is used as the berserksOvercharged
		/// branch in SabotageOrDoneOrSearch.
		/// </summary>
		private PlayerLine DoneHere() => ScenarioExtensions.ToPlayerLine("We're done here. What now?", "done_here", () => new[]
		{
			DialogRepository.ShortSilence,
		});

		/// <summary>
		/// Consumes TheMachinePart, has the imp take it, and records MachinePartInTechnocauldron
		/// through AddUnique so that choosing it again does not add a second entry. It then ends
		/// with MoveTo(1), as the blood and powder options do.
		/// </summary>
		private PlayerLine MergatorHasGunpowder() => ScenarioExtensions.ToPlayerLine("Let's try this weird crystallic thing.", "1_part", () => new[]
		{
			ScenarioExtensions.LosesItem("player", ItemPrototypeId.TheMachinePart),
			DialogRepository.ImpTakes(true),
			ScenarioExtensions.Says("cauldron", "bulb!", "1_bulb", 1f, false),
			DialogRepository.ShortSilence,
			DialogRepository.Knowledge(x =>
			{
				ChoicesExtensions.AddUnique(x.Choices.MidgetCaves, Choice.MachinePartInTechnocauldron);
			}),
			DialogRepository.MoveTo(1),
		});

		/// <summary>
		/// Same shape as MergatorHasGunpowder, but it spends TaintedBloodExtract, uses ImpInteracts
		/// instead of ImpTakes, has no silence after the bulb, and records BloodInTechnocauldron.
		/// </summary>
		private PlayerLine MergatorHasBlood() => ScenarioExtensions.ToPlayerLine("This vial of tainted blood looks suitable.", "1_blood", () => new[]
		{
			ScenarioExtensions.LosesItem("player", ItemPrototypeId.TaintedBloodExtract),
			DialogRepository.ImpInteracts(true),
			ScenarioExtensions.Says("cauldron", "bulb!", "1_bulb", 1f, false),
			DialogRepository.Knowledge(x =>
			{
				ChoicesExtensions.AddUnique(x.Choices.MidgetCaves, Choice.BloodInTechnocauldron);
			}),
			DialogRepository.MoveTo(1),
		});

		/// <summary>
		/// Same shape again for StinkyPowder, recording RagePowderInTechnocauldron; it shares the
		/// "1_bulb" key with the two options above.
		/// </summary>
		private PlayerLine MergatorHasPowder() => ScenarioExtensions.ToPlayerLine("This stinky powder goes right there!", "1_powder", () => new[]
		{
			ScenarioExtensions.LosesItem("player", ItemPrototypeId.StinkyPowder),
			DialogRepository.ImpTakes(true),
			ScenarioExtensions.Says("cauldron", "bulb!", "1_bulb", 1f, false),
			DialogRepository.Knowledge(x =>
			{
				ChoicesExtensions.AddUnique(x.Choices.MidgetCaves, Choice.RagePowderInTechnocauldron);
			}),
			DialogRepository.MoveTo(1),
		});

		/// <summary>
		/// A dialog outcome in which the cauldron hands back TheMachinePartTainted, the tainted
		/// flag is recorded, and the achievement is bumped by 1.
		/// </summary>
		private IEnumerable<DialogLine> CauldronNormal()
		{
			return new[]
			{
				ScenarioExtensions.Says("cauldron", "FFOOSHH...BLUB!!!", "2_bulb", 1.5f, false),
				ScenarioExtensions.Gives("cauldron", ItemPrototypeId.TheMachinePartTainted),
				DialogRepository.ImpHandshakes(false),
				ScenarioExtensions.Says("imp", "Now we'll have some fun!", "2_fun", 1.9f, true),
				DialogRepository.Knowledge(x =>
				{
					// MachinePartWasTainted is added before MachinePartInTechnocauldron is
					// removed, so at no step does the list lack both entries.
					ChoicesExtensions.AddUnique(x.Choices.MidgetCaves, Choice.MachinePartWasTainted);
				}),
				DialogRepository.Knowledge(x =>
				{
					// Clears the in-cauldron flag, so MidgetCaves no longer shows the part sitting
					// in the cauldron once the tainted part has been given.
					x.Choices.MidgetCaves.Remove(Choice.MachinePartInTechnocauldron);
				}),
				DialogRepository.Execute(_ =>
				{
					CreateEntity.AsAchievementUpdate(AchievementTypeId.TaintedMachinePart, 1);
				}),
			};
		}

		/// <summary>
		/// Returns three options. The two ticket variants are both wrapped with the same
		/// playerHasPermit predicate, and both consume DeliveryPassageKey, open deliveryPassageDoor
		/// and permanently deactivate dialogZone. The falsetto variant adds the imp's laughing
		/// aside first. The step-away option has no predicate.
		/// </summary>
		private PlayerLine[] MachinePermitOrSillyOrLeave(Func<bool> playerHasPermit)
		{
			return new[]
			{
				ScenarioExtensions.Then(playerHasPermit, () => ScenarioExtensions.ToPlayerLine("Here. (put the ticket in the pipe)", "1_yes", () => new[]
				{
					ScenarioExtensions.LosesItem("player", ItemPrototypeId.DeliveryPassageKey),
					DialogRepository.Silence,
					ScenarioExtensions.Says("voiceFromPipe", "YOU MAY PASS.", "1_y_pass", 1.5f, false),
					DialogRepository.ShortSilence,
					DialogRepository.ShortSilence,
					ScenarioExtensions.Opens("deliveryPassageDoor"),
					ScenarioExtensions.DeactivatesPermanently("dialogZone"),
				})),

				ScenarioExtensions.Then(playerHasPermit, () => ScenarioExtensions.ToPlayerLine("*In a high pitched voice* Here! (put the ticket in the pipe)", "1_yes_but", () => new[]
				{
					ScenarioExtensions.LosesItem("player", ItemPrototypeId.DeliveryPassageKey),
					DialogRepository.ShortSilence,
					DialogRepository.ImpSquints(false),
					ScenarioExtensions.Says("imp", "*choked laughter*", "1_y_b_laughter", 1.8f, true),
					DialogRepository.ShortSilence,
					ScenarioExtensions.Says("imp", "Why did you do that? They don't always talk like that!", "1_y_b_why", 2.3f, true),
					DialogRepository.ShortSilence,
					DialogRepository.Silence,
					ScenarioExtensions.Says("voiceFromPipe", "YOU MAY PASS.", "1_y_b_pass", 1.5f, false),
					DialogRepository.ShortSilence,
					ScenarioExtensions.Opens("deliveryPassageDoor"),
					ScenarioExtensions.DeactivatesPermanently("dialogZone"),
				})),

				ScenarioExtensions.ToPlayerLine("*Silently step away*", "1_exit", () => new[]
				{
					DialogRepository.ShortSilence,
				}),
			};
		}

		/// <summary>
		/// The first entry shows GreatIdea under playerHasRagePowder. The second entry nests Else
		/// calls: DoneHere under berserksOvercharged, then "find something" under
		/// playerHasNoRagePowder, and finally "other plans" with no predicate. Each fallback is
		/// given as a lambda, so it is only built when reached.
		/// </summary>
		private PlayerLine[] SabotageOrDoneOrSearch(Func<bool> playerHasRagePowder, Func<bool> berserksOvercharged, Func<bool> playerHasNoRagePowder)
		{
			return new[]
			{
				ScenarioExtensions.Then(playerHasRagePowder, GreatIdea),
				ScenarioExtensions.Else(ScenarioExtensions.Then(berserksOvercharged, DoneHere), () => ScenarioExtensions.Else(
					ScenarioExtensions.Then(playerHasNoRagePowder, () => ScenarioExtensions.ToPlayerLine("Let's find something useful here", "find_something", () => new[]
					{
						DialogRepository.ShortSilence,
					})),
					() => ScenarioExtensions.ToPlayerLine("I've got some other plans.", "other_plans", () => new[]
					{
						DialogRepository.ShortSilence,
					}))),
			};
		}

		/// <summary>
		/// Each of the three item options is wrapped with its own predicate, so which of them show
		/// depends on what the caller's checks report. The valve and exit options have no
		/// predicate.
		/// </summary>
		private PlayerLine[] CauldronOrValveOrExit(Func<bool> playerHasMachinePart, Func<bool> playerHasBloodExtract, Func<bool> playerHasRagePowder)
		{
			return new[]
			{
				ScenarioExtensions.Then(playerHasMachinePart, MergatorHasGunpowder),
				ScenarioExtensions.Then(playerHasBloodExtract, MergatorHasBlood),
				ScenarioExtensions.Then(playerHasRagePowder, MergatorHasPowder),
				ScenarioExtensions.ToPlayerLine("*Turn valve*", "1_valve", new TechnocauldronOutcomes().TechnocauldronHappy),
				ScenarioExtensions.ToPlayerLine("Maybe later... yuck!", "1_exit", ValveLeft),
			};
		}

		/// <summary>
		/// The exit option's steps are a single short silence and change no state.
		/// </summary>
		private IEnumerable<DialogLine> ValveLeft() => new[]
		{
			DialogRepository.ShortSilence,
		};
	}
}
