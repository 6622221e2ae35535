/*
 * Builds the scripted scene in which a chest character asks the player for a heart: an opening
 * request, a set of player choices that depends on which of two hearts the player carries, and a
 * shared ending with gold drops, a resurrection, a chase and final bookkeeping. Lines returns one
 * flat array of DialogLine steps made with ScenarioExtensions and DialogRepository helpers, and
 * each branch's steps come from a lambda. Player decisions are recorded through Knowledge entries.
 * Quest state changes through SetQuestDecline and SetQuestComplete.
 */
using System.Collections.Generic;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;
using Data.Knowledge;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using Assets.Entitas;
using CodeBase.Gameplay.Quests;
using CodeBase.Data.Knowledge;
using Assets.CodeBase.StaticData.Dialogs;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
  public partial class FishermenVillage
  {
    private sealed partial class ChesterHeartsDialog
    {
      /// <summary>
      /// Each call builds a new array, and the steps inside a branch are built only when that
      /// branch's lambda is invoked. The opening request is followed by four Then blocks, each
      /// gated by an If condition about the two hearts and each offering choices through SaysOneOf.
      /// Every refusal or promise choice ends with DialogRepository.ForceEnd, but no give choice
      /// has that step. Each give choice removes one heart item, records which heart was given,
      /// activates that heart's object and permanently deactivates the other heart's object. This
      /// keeps the two heart objects in opposite states.
      /// </summary>
      internal IEnumerable<DialogLine> Lines()
      {
        // Holds the chest's actor identifier, which most steps reuse, including every step inside
        // the branches. The player, the imp, lootPoint, laughingChest_died and laughingChest_alive
        // are separate string literals, so changing this value does not rename them. Near the end,
        // this identifier is also passed to DeactivatesPermanently, which takes the chest out of
        // the scene.
        string text = "laughingChest";
        // After the four branch blocks, the steps run in a fixed order: the laugh, quest
        // completion, four gold drops, the ring drop, the resurrection, the chase and the
        // finishing flags. Before each of the four large drops, lootPoint is moved by a different
        // offset: (-0.2, 0.1), (-0.2, -0.2), (-0.2, 0.1) and (-0.2, 0). Those four drops total
        // 1000 + 1100 + 1400 + 1500 = 5000. Adding the 1 from the chosen give choice, the 1 after
        // the laugh and the 10 during the chase, the DropsGold amounts come to 5012. ProgressSaves
        // is the final step, after ChesterFinished is set.
        return new DialogLine[]
        {
          ScenarioExtensions.Animates(text, 2, false),
          DialogRepository.UnskippableShortSilence,
          ScenarioExtensions.Turns(text, true),
          ScenarioExtensions.Animates(text, 11, false),
          ScenarioExtensions.Says(text, "Did you find me a Powerful Heart?", "temporary_04", 1.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 11, false),
          ScenarioExtensions.Says(text, "Please, help me save me precious friend. He means a world to me!", "means_a_world", 1.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 1, false),
          ScenarioExtensions.Then(If.PlayerHasntBothHearts, () => new DialogLine[]
          {
            ScenarioExtensions.SaysOneOf("player", new PlayerLine[]
            {
              ScenarioExtensions.ToPlayerLine("No, but i will try to find.", "will_find", () => new DialogLine[]
              {
                ScenarioExtensions.Says(text, "Have a heart, help me!", "waste_time", 3.5f, true, Speech.SoundType.Default),
                ScenarioExtensions.Animates(text, 2, false),
                ScenarioExtensions.Turns(text, false),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 1, false),
                DialogRepository.ForceEnd
              }),
              ScenarioExtensions.ToPlayerLine("No, I don't trust you, I don't like you, I'm not helping you. (Refuse to help)", "skip_2", () => new DialogLine[]
              {
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterDeclined)),
                DialogRepository.SetQuestDecline(QuestId.ChesterTask),
                ScenarioExtensions.Animates(text, 11, false),
                ScenarioExtensions.Says(text, "Fine! You, heartless scum! I'm gonna do it on my own and you'll stay POOR forever!", "refused_answ_b_1", 3.5f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 2, false),
                ScenarioExtensions.Turns(text, false),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 1, false),
                DialogRepository.ProgressSaves,
                DialogRepository.ForceEnd
              })
            })
          }),
          ScenarioExtensions.Then(If.PlayerHasTormentressHeart, () => new DialogLine[]
          {
            ScenarioExtensions.SaysOneOf("player", new PlayerLine[]
            {
              ScenarioExtensions.ToPlayerLine("I've found this one nearby. Will this do? (Give Verzilla's Heart)", "give_VH_V", () => new DialogLine[]
              {
                ScenarioExtensions.LosesItem("player", ItemPrototypeId.TormentressHeart),
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterGivenTormentressHeart)),
                ScenarioExtensions.Activates("tormentressHeart"),
                ScenarioExtensions.DeactivatesPermanently("firstHeroBrotherHeart"),
                ScenarioExtensions.Animates(text, 11, false),
                ScenarioExtensions.Says(text, "Oh! It radiates power!", "give_VH_01", 1.6f, true, Speech.SoundType.Default),
                ScenarioExtensions.Animates(text, 16, false),
                DialogRepository.SilenceFor(0.3f),
                ScenarioExtensions.DropsGold(text, 1),
                DialogRepository.SilenceFor(0.5f),
                ScenarioExtensions.Animates(text, 13, false),
                ScenarioExtensions.Says(text, "So bitter and broken!", "give_VH_02", 1.2f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence
              }),
              ScenarioExtensions.ToPlayerLine("No, I don't trust you, I don't like you, I'm not helping you. (Refuse to help)", "leave_V", () => new DialogLine[]
              {
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterDeclined)),
                ScenarioExtensions.Animates(text, 13, false),
                ScenarioExtensions.Says(text, "Fine! You, heartless scum! I'm gonna do it on my own and you'll stay POOR forever!", "refused_answ_V_1", 3.5f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 2, false),
                ScenarioExtensions.Turns(text, false),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 1, false),
                DialogRepository.ProgressSaves,
                DialogRepository.ForceEnd
              })
            })
          }),
          ScenarioExtensions.Then(If.PlayerHasFirstHeroBrotherHeart, () => new DialogLine[]
          {
            ScenarioExtensions.SaysOneOf("player", new PlayerLine[]
            {
              ScenarioExtensions.ToPlayerLine("I've found this one in Uwor Prison as well. Will this do? (Give Mutated Heart)", "give_MH", () => new DialogLine[]
              {
                ScenarioExtensions.LosesItem("player", ItemPrototypeId.FirstHeroBrotherHeart),
                DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.AllHearts, 1)),
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterGivenFirstHeroBrotherHeart)),
                ScenarioExtensions.Activates("firstHeroBrotherHeart"),
                ScenarioExtensions.DeactivatesPermanently("tormentressHeart"),
                ScenarioExtensions.Animates(text, 11, false),
                ScenarioExtensions.Says(text, "Oh! It radiates power!", "give_MH_01", 1.6f, true, Speech.SoundType.Default),
                ScenarioExtensions.Animates(text, 16, false),
                DialogRepository.SilenceFor(0.3f),
                ScenarioExtensions.DropsGold(text, 1),
                DialogRepository.SilenceFor(0.5f),
                ScenarioExtensions.Animates(text, 14, false),
                ScenarioExtensions.Says(text, "If you ate this you would've become immensely stronger!", "give_MH_02", 2.6f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence
              }),
              ScenarioExtensions.ToPlayerLine("No, I don't trust you, I don't like you, I'm not helping you. (Refuse to help)", "leave_MH", () => new DialogLine[]
              {
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterDeclined)),
                ScenarioExtensions.Animates(text, 14, false),
                ScenarioExtensions.Says(text, "Fine! You, heartless scum! I'm gonna do it on my own and you'll stay POOR forever!", "refused_answ_MH_1", 3.5f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 2, false),
                ScenarioExtensions.Turns(text, false),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 1, false),
                DialogRepository.ProgressSaves,
                DialogRepository.ForceEnd
              })
            })
          }),
          ScenarioExtensions.Then(If.PlayerHasBothHearts, () => new DialogLine[]
          {
            ScenarioExtensions.SaysOneOf("player", new PlayerLine[]
            {
              ScenarioExtensions.ToPlayerLine("I've found this one in Uwor Prison as well. Will this do? (Give Mutated Heart)", "give_MH_b", () => new DialogLine[]
              {
                ScenarioExtensions.LosesItem("player", ItemPrototypeId.FirstHeroBrotherHeart),
                DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.AllHearts, 1)),
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterGivenFirstHeroBrotherHeart)),
                ScenarioExtensions.Activates("firstHeroBrotherHeart"),
                ScenarioExtensions.DeactivatesPermanently("tormentressHeart"),
                ScenarioExtensions.Says(text, "Oh! It radiates power!", "give_MH_b_01", 1.6f, true, Speech.SoundType.Default),
                ScenarioExtensions.Animates(text, 16, false),
                DialogRepository.SilenceFor(0.3f),
                ScenarioExtensions.DropsGold(text, 1),
                DialogRepository.SilenceFor(0.5f),
                ScenarioExtensions.Animates(text, 13, false),
                ScenarioExtensions.Says(text, "If you ate this you would've become immensely stronger!", "give_MH_b_02", 2.6f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence
              }),
              ScenarioExtensions.ToPlayerLine("I've found this one nearby. Will this do? (Give Verzilla's Heart)", "give_VH_b", () => new DialogLine[]
              {
                ScenarioExtensions.LosesItem("player", ItemPrototypeId.TormentressHeart),
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterGivenTormentressHeart)),
                ScenarioExtensions.Activates("tormentressHeart"),
                ScenarioExtensions.DeactivatesPermanently("firstHeroBrotherHeart"),
                ScenarioExtensions.Animates(text, 11, false),
                ScenarioExtensions.Says(text, "Oh! It radiates power!", "give_VH_b_01", 1.6f, true, Speech.SoundType.Default),
                ScenarioExtensions.Animates(text, 16, false),
                DialogRepository.SilenceFor(0.3f),
                ScenarioExtensions.DropsGold(text, 1),
                DialogRepository.SilenceFor(0.5f),
                ScenarioExtensions.Animates(text, 13, false),
                ScenarioExtensions.Says(text, "So bitter and broken!", "give_VH_b_02", 1.2f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence
              }),
              ScenarioExtensions.ToPlayerLine("No, I don't trust you, I don't like you, I'm not helping you. (Refuse to help)", "skip_3", () => new DialogLine[]
              {
                DialogRepository.Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.ChesterDeclined)),
                ScenarioExtensions.Animates(text, 14, false),
                ScenarioExtensions.Says(text, "Fine! You, heartless scum! I'm gonna do it on my own and you'll stay POOR forever!", "refused_answ_b_1", 3.5f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 2, false),
                ScenarioExtensions.Turns(text, false),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates(text, 1, false),
                DialogRepository.ProgressSaves,
                DialogRepository.ForceEnd
              })
            })
          }),
          ScenarioExtensions.Animates(text, 11, false),
          ScenarioExtensions.Says(text, "But you gave it to me!", "give_H_01", 1.6f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 15, true),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 6, false),
          ScenarioExtensions.Says(text, "<shakeall>A-BWA-HA-HA-HA-HA-HA!</shakeall>", "give_H_02", 2.6f, false, Speech.SoundType.Default),
          ScenarioExtensions.Animates(text, 16, false),
          DialogRepository.SilenceFor(0.3f),
          ScenarioExtensions.DropsGold(text, 1),
          DialogRepository.SilenceFor(0.5f),
          ScenarioExtensions.Says("imp", "I told you not to trust him!", "give_H_01", 1.7f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 12, false),
          ScenarioExtensions.Says(text, "Now I can resurrect my precious friend!", "give_H_03", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 12, false),
          ScenarioExtensions.Says(text, "Grab you gold and get lost", "give_H_04", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          DialogRepository.SetQuestComplete(QuestId.ChesterTask),
          ScenarioExtensions.Moves("lootPoint", new Vector3(-0.2f, 0.1f), 0.1f, 0.1f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 16, false),
          DialogRepository.SilenceFor(0.4f),
          ScenarioExtensions.DropsGold(text, 1000),
          ScenarioExtensions.Moves("lootPoint", new Vector3(-0.2f, -0.2f), 0.1f, 0.1f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 16, false),
          DialogRepository.SilenceFor(0.4f),
          ScenarioExtensions.DropsGold(text, 1100),
          ScenarioExtensions.Moves("lootPoint", new Vector3(-0.2f, 0.1f), 0.1f, 0.1f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 16, false),
          DialogRepository.SilenceFor(0.4f),
          ScenarioExtensions.DropsGold(text, 1400),
          ScenarioExtensions.Moves("lootPoint", new Vector3(-0.2f, 0f), 0.1f, 0.1f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 16, false),
          DialogRepository.SilenceFor(0.4f),
          ScenarioExtensions.DropsGold(text, 1500),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Drops(text, ItemPrototypeId.EnchanterRing),
          ScenarioExtensions.Animates(text, 2, false),
          DialogRepository.UnskippableShortSilence,
          ScenarioExtensions.TurnsTo(text, "laughingChest_died"),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 7, false),
          ScenarioExtensions.Says(text, "<shakeall>ARISE!</shakeall>", "give_H_05", 1.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 2, false),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Activates("hearts"),
          DialogRepository.UnscaledSilenceFor(4.1f),
          ScenarioExtensions.DeactivatesPermanently("hearts"),
          ScenarioExtensions.DeactivatesPermanently("laughingChest_died"),
          ScenarioExtensions.Activates("laughingChest_alive"),
          ScenarioExtensions.Animates(text, 11, false),
          ScenarioExtensions.Says(text, "Hey, pal! How are you?! Feeling dizzy maybe?", "end_H_01", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates("laughingChest_alive", 12, false),
          ScenarioExtensions.Says("laughingChest_alive", "Khhh... Wha... Where?.. <shakeall>YOU?!!</shakeall>", "resurrected", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 13, false),
          ScenarioExtensions.Says(text, "'Course me! Who else would bother to save your wretched leaky bottom?", "leaky_bottom", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 13, false),
          ScenarioExtensions.Says(text, "Now, since you're feeling better...", "feeling_better", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 13, false),
          ScenarioExtensions.Says(text, "You owe me some big money, El Bowsky. Where are they?", "end_H_02", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates("laughingChest_alive", 12, false),
          ScenarioExtensions.Says("laughingChest_alive", "Pfft, well, of course I'll give it back to you. I'll just... Just for a minute...", "give_back", 2.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Animates(text, 13, false),
          ScenarioExtensions.Says(text, "Don't even try that trick on me. Come back here!", "chester_chasing", 2.5f, true, Speech.SoundType.Default),
          ScenarioExtensions.Animates(text, 1, false),
          ScenarioExtensions.Moves("laughingChest_alive", new Vector3(1.4f, 0f), 0.2f, 0.4f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates("laughingChest_alive", 15, true),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Moves("lootPoint", new Vector3(4.2f, 0f), 0.1f, 0.1f, LeanTweenType.linear, false),
          ScenarioExtensions.Moves(text, new Vector3(1.4f, 0f), 0.2f, 0.4f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 15, true),
          ScenarioExtensions.Animates(text, 16, false),
          DialogRepository.SilenceFor(0.2f),
          ScenarioExtensions.DropsGold(text, 10),
          ScenarioExtensions.Moves("laughingChest_alive", new Vector3(1.7f, 0f), 0.2f, 0.4f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates("laughingChest_alive", 15, true),
          ScenarioExtensions.Moves(text, new Vector3(1.4f, 0f), 0.2f, 0.4f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 15, true),
          ScenarioExtensions.Moves(text, new Vector3(1.4f, 0f), 0.2f, 0.4f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 15, true),
          ScenarioExtensions.Moves(text, new Vector3(1.4f, 0f), 0.2f, 0.4f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 15, true),
          ScenarioExtensions.Moves(text, new Vector3(1.4f, 0f), 0.2f, 0.4f, LeanTweenType.linear, false),
          ScenarioExtensions.Animates(text, 15, true),
          ScenarioExtensions.Animates(text, 1, false),
          ScenarioExtensions.Animates("laughingChest_alive", 1, false),
          ScenarioExtensions.DeactivatesPermanently(text),
          ScenarioExtensions.DeactivatesPermanently("laughingChest_alive"),
          DialogRepository.SilenceFor(0.5f),
          ScenarioExtensions.Says("imp", "And that, kid, is called true love. For money.", "true_love", 1.7f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          ScenarioExtensions.Says("imp", "Ugh, let's get going.", "go_already", 1.5f, true, Speech.SoundType.Default),
          DialogRepository.ShortSilence,
          DialogRepository.Knowledge(x => x.Knowledge.DialogKnowledge.FishermenTown.ChesterFinished = true),
          ScenarioExtensions.Activates("goldAfteLeft"),
          DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.RevivedChestersFriend, 1)),
          DialogRepository.ProgressSaves
        };
      }
    }
  }
}
