/*
 * Builds the scripted conversation in which Greed speaks to the player at the place of origin, as
 * one part of the partial PlaceOfOrigin class. The lines property yields a fixed sequence:
 * exposition about First Hero, two lines that quote the player's current gold total and death
 * count, then a two-level choice made with SaysOneOf and ToPlayerLine. Accepting the deal records
 * a knowledge choice and drops gold for each companion whose If check holds, then reaches the
 * shared closing lines. Each refusal plays its own copy of those closing lines. Every path ends by
 * saving progress, moving the UnclesTask quest to DefeatTheFirstHero and deactivating Greed
 * permanently.
 */
namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
    using System.Collections.Generic;
    using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
    using Assets.CodeBase.StaticData.Dialogs;
    using Assets.CodeBase.StaticData.Repositories;
    using CodeBase.Data.Knowledge;
    using CodeBase.Gameplay.Quests;
    using global::Data.Knowledge;
    using global::Gameplay.Dialogs.StageDialogs;
    using UnityEngine;

    public partial class PlaceOfOrigin
    {
        /// <summary>
        /// The expression body builds a new array on every read, so the gold total and death count
        /// in the stats lines are taken from the player at the moment the property is read, not
        /// when the class is created. If Player is null, the ?. chain gives a null string, and
        /// string.Format puts nothing where the number goes. The same null value is also passed on
        /// as the highlighted value. Player choices use ToPlayerLine with a lambda, so each
        /// branch's lines are built only when that branch is picked. Lines placed after the outer
        /// SaysOneOf run after the deal branch; the refusals play their own and end with ForceEnd.
        /// </summary>
        public IEnumerable<DialogLine> lines =>
            new DialogLine[]
            {
                DialogRepository.ShortSilence,
                "Greed".Says("I am what rules this world... so far.", "expo_1", 1.7f),
                DialogRepository.ShortSilence,
                "Greed".Says("My most devoted worshipper, his hunger, his yearning...", "expo_2", 1.7f),
                DialogRepository.ShortSilence,
                "Greed".Says("They were such a delightful beacon.", "expo_3", 1.7f), 
                DialogRepository.ShortSilence,
                "Greed".Says("You may know him as First Hero.", "expo_4", 2.4f), 
                DialogRepository.ShortSilence,
                "Greed".Says("Unknowingly, he desired for more and more of my attention.", "expo_5", 2.9f),
                DialogRepository.ShortSilence,
                "Greed".Says("I was here before him, a fraction of me, for I am never truly gone.", "expo_6", 3.1f),
                DialogRepository.ShortSilence,
                "Greed".Says("But he opened the door wide open.", "expo_7", 2.1f),
                DialogRepository.ShortSilence,
                DialogRepository.ShortSilence,
                "Greed".Says("He entered The Dice, you are following him.", "hero_1", 2.1f), 
                DialogRepository.ShortSilence,
                "Greed".Says("He'll need everything he has and a bit more to complete his Ultimate Deed.", "hero_2", 2.7f),
                DialogRepository.ShortSilence,
                "Greed".Says("He will change the reality as he turns The Dice to the ultimate face.", "hero_3", 2.5f),
                DialogRepository.ShortSilence,
                "Greed".Says("And as ardent as he is...", "hero_4", 2.7f),
                DialogRepository.ShortSilence,
                "Greed".Says("Well, he gathered the amount of artifacts that surprises even me.", "hero_5", 2.9f),
                DialogRepository.ShortSilence,
                "Greed".Says("But of course, he wouldn't be my worshipper if he didn't keep some of them.", "hero_6", 3.1f),
                DialogRepository.ShortSilence,
                "Greed".Says("His best artifacts will guard and protect him. Beware, New Hero.", "hero_7", 2.7f),
                "Greed".Says("For you are no stranger to me as well, aren't you?", "hero_8", 2.2f),
                DialogRepository.ShortSilence,
                "Greed".Says("Remember how much you've done in my name?", "hero_9", 2.0f),
                DialogRepository.ShortSilence,
                "Greed".Says(string.Format("How much you've gathered? {0} gold, an outstanding number.", DialogRepository.Player?.Inventory.TotalGold.ToString()), "stats_1", DialogRepository.Player?.Inventory.TotalGold.ToString(), Color.white, 2.8f), 
                DialogRepository.ShortSilence,
                "Greed".Says(string.Format("Even death has no power over you, for you escaped her grasp {0} times on your chase.", DialogRepository.Player?.Stats.DeathCount.ToString()), "stats_2", DialogRepository.Player?.Stats.DeathCount.ToString(), Color.white, 2.1f), 
                DialogRepository.ShortSilence,
                "Greed".Says("Do you remember, how many have you murdered?", "stats_3", 1.8f),
                DialogRepository.ShortSilence,
                "Greed".Says("<wiggle a=0.3 f=1.5>Given time, you might even exceed First Hero in hunger.</wiggle>", "stats_4", 2.9f),
                DialogRepository.ShortSilence,
                "Greed".Says("You... May cast me back and my dominance fades. Yet I am never gone.", "deal_1", 2.7f), 
                DialogRepository.ShortSilence,
                "Greed".Says("Or you can embrace me and bathe in my gifts.", "deal_2", 2.7f),
                DialogRepository.ShortSilence,
                "player".SaysOneOf(
                    "What do you mean?".ToPlayerLine("deal_1_question", () =>
                        new DialogLine[]
                        {
                            "Greed".Says("Did you like what you saw? How much gold and, thus, power you have?",
                                "deal_1_y_1", 2.7f),
                            DialogRepository.ShortSilence,
                            "Greed".Says("Now I am offering you even more, you <b>will</b> need it.", "deal_1_y_2", 2.1f),
                            DialogRepository.ShortSilence,
                            "Greed".Says("Only this deal is with a bit more... interesting stakes.", "deal_1_y_3", 2.5f),
                            DialogRepository.ShortSilence,
                            "Greed".Says("Your 'friends' won't feel a thing, as if they have never existed.", "deal_1_y_4", 3.1f),
                            DialogRepository.ShortSilence,
                            "Greed".Says("No one will mourn them, no one will know.", "deal_1_y_5", 3.1f),
                            DialogRepository.ShortSilence,
                            "Greed".Says("Besides...", "deal_1_y_6", 0.9f),
                            DialogRepository.ShortSilence,
                            "Greed".Says("You've already sacrificed them once to move forward, haven't you?",
                                "deal_1_y_7", 3.1f),
                            DialogRepository.ShortSilence,
                            "player".SaysOneOf(
                                "...Deal.".ToPlayerLine("deal_2_y", () =>
                                    new DialogLine[]
                                    {
                                        DialogRepository.Knowledge(x =>
                                        {
                                            // Knowledge receives a lambda that edits the player's
                                            // knowledge record, here adding SoldFriendsToGreed to
                                            // the PlaceOfOrigin choice list. It sits first in the
                                            // accept branch, so the choice is in the record before
                                            // the gold lines and before the ProgressSaves step
                                            // that follows the branch. Moving it after the outer
                                            // closing lines would put it after that save. Neither
                                            // refusal branch touches this list, so the choice is
                                            // recorded only when the player answers Deal.
                                            x.Choices.PlaceOfOrigin.AddUnique(Choice.SoldFriendsToGreed);
                                        }),
                                        If.UncleIsNotDown.Then(() =>
                                        {
                                            // Each of the four companion checks is a separate If
                                            // line with its own Then lambda, so the rewards add up
                                            // rather than exclude each other: 15000 gold for each
                                            // companion whose condition holds. For example, if the
                                            // uncle and Verzilla are not down but the apprentice
                                            // and Storgz are, two blocks drop gold and the player
                                            // gets 30000. All four give 60000, and none gives
                                            // nothing. The lambda builds its array only when it is
                                            // called, following the same deferred pattern used for
                                            // the choice branches.
                                            return new DialogLine[] { "Greed".DropsGold(15000) };
                                        }),
                                        If.ApprenticeIsNotDown.Then(() =>
                                        {
                                            // Like the other blocks, this one drops a fixed 15000
                                            // and depends only on its own condition, so the order
                                            // of the four checks changes only the order of the
                                            // drops, not the total. The amount is a literal in
                                            // every block, so changing the reward per companion
                                            // means editing all four; the blocks share no
                                            // constant.
                                            return new DialogLine[] { "Greed".DropsGold(15000) };
                                        }),
                                        If.StorgzIsNotDown.Then(() =>
                                        {
                                            // Then receives only the true-case lambda, so when
                                            // Storgz is down this entry adds no line at all,
                                            // neither gold nor a replacement remark, and the
                                            // dialog moves straight on to the Verzilla check.
                                            return new DialogLine[] { "Greed".DropsGold(15000) };
                                        }),
                                        If.VerzillaIsNotDown.Then(() =>
                                        {
                                            // As the last entry of the accept branch, this block
                                            // is followed directly by the outer closing lines. A
                                            // new companion check belongs here, before that
                                            // hand-off, so that its gold is dropped before the
                                            // ProgressSaves step runs.
                                            return new DialogLine[] { "Greed".DropsGold(15000) };
                                        })
                                    }),
                                "I'm not as greedy as you think.".ToPlayerLine("deal_2_no", () =>
                                    new DialogLine[]
                                    {
                                        "Greed".Says(
                                            "Your choice. Was it worth it?..", "outro_1", 1.7f),
                                        DialogRepository.ShortSilence,
                                        DialogRepository.ImpChangesOpacity(1f, 0.75f),
                                        DialogRepository.ProgressSaves,
                                        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatTheFirstHero),
                                        "Greed".DeactivatesPermanently(),
                                        DialogRepository.ForceEnd
                                    }))
                        }),
                    "I'm not interested in anything you can offer.".ToPlayerLine("deal_1_no", () =>
                        new DialogLine[]
                        {
                            "Greed".Says(
                                "Your choice. Was it worth it?..", "outro_1", 1.7f),
                            DialogRepository.ShortSilence,
                            DialogRepository.ImpChangesOpacity(1f, 0.75f),
                            DialogRepository.ProgressSaves,
                            DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatTheFirstHero),
                            "Greed".DeactivatesPermanently(),
                            DialogRepository.ForceEnd
                        })),
                "Greed".Says("Your choice. Was it worth it?..", "outro_1", 1.7f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpChangesOpacity(1f, 0.75f),
                DialogRepository.ProgressSaves,
                DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatTheFirstHero),
                "Greed".DeactivatesPermanently()
            };
    }
}
