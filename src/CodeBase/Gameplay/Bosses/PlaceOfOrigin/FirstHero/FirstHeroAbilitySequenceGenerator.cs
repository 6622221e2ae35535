/*
 * Chooses the first hero boss's next ability node. A satisfied trigger entry wins first. Next
 * comes the ready continuation of the last node in history. Otherwise a random ready entry node is
 * picked, provided it matches the active dice element or names no specific element. When an entry
 * node is picked, each parry hint configured for its UniqueId is queued as a boss-dependent entity
 * with its own delay.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Common.Extensions;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Gameplay.Bosses.PlaceOfOrigin;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroAbilitySequenceGenerator : AbilitySequenceGenerator
    {
        private readonly DiceProvider _diceProvider;
        private ParryHintsConfig _parryHintsConfig;

        public FirstHeroAbilitySequenceGenerator(
            DiceProvider diceProvider,
            ParryHintsConfig parryHintsConfig)
        {
            _parryHintsConfig = parryHintsConfig;
            _diceProvider = diceProvider;
        }

        protected override AbilityNode GenerateNext()
        {
            // A satisfied trigger entry takes priority over continuing the current chain.
            var triggered = RandomSatisfiedTriggerEntry();

            if (triggered != null)
                return triggered;

            // With an empty history there is no last node whose Next could be continued.
            if (History.Count == 0)
                return DiceElementOrGeneralEntry();

            AbilityNode current = LastInHistory;

            // The chain continues only while the last node is not final and its Next is ready for
            // the current history. Otherwise a new entry is chosen.
            if (!current.IsFinal && current.Next.IsReady(History))
                return current.Next;

            return DiceElementOrGeneralEntry();
        }

        private AbilityNode DiceElementOrGeneralEntry()
        {
            // Example: with Fire as the active dice element, an entry whose spell data says Fire
            // qualifies, one that says Ice is skipped, and one with no custom data qualifies as
            // general.
            var result = BaseSequenceNodes
                .Where(x => !x.Disabled && x.IsEntry && x.IsReady(History) &&
                            (IsNodeForElement(_diceProvider.ActiveDiceElement, x) || IsGeneralNode(x)))
                .PickRandom();

            // When no entry qualifies, result is null and no parry hints are queued.
            if (result != null &&
                _parryHintsConfig.StartTimingByEntryId.TryGetValue(result.UniqueId, out var parryHintDatas))
            {
                // Each hint becomes its own entity, delayed by that hint's Timing, so several
                // hints for one entry fire at different moments.
                foreach (var parryHintData in parryHintDatas)
                {
                    CreateBossEntity
                        .AsBossDependant()
                        .AddDelayDuration(parryHintData.Timing)
                        .AddFistHeroParryHintRequest(parryHintData);
                }
            }

            return result;
        }

        private bool IsNodeForElement(Element element, SequenceNode sequenceNode)
        {
            // True only when some custom data entry is a FirstHeroSpellCustomData with this
            // element. Null CustomData makes the whole comparison false.
            return sequenceNode.CustomData?
                .Find(d => d is FirstHeroSpellCustomData custom && custom.Element == element) != null;
        }

        private bool IsGeneralNode(SequenceNode sequenceNode)
        {
            // A node counts as general when it has no custom data, has spell data with
            // Element.Unknown, or has custom data of other types but no spell data at all.
            return sequenceNode.CustomData.IsNullOrEmpty() || sequenceNode.CustomData
                .Exists(d => d is FirstHeroSpellCustomData custom && custom.Element == Element.Unknown) ||
                !sequenceNode.CustomData
                    .Exists(d => d is FirstHeroSpellCustomData);
        }
    }
}
