/*
 * Resolves one triggered initiator per run by repeatedly scanning a queue made of the initiator
 * and the ready effects, applying each one whose prerequisites hold. Every applied
 * initiator–effect pair is recorded in _processed. That record filters the affections used in
 * later checks and removes non-repeatable effects from the queue. After each success the queue is
 * rebuilt and scanning restarts at its head. The run ends once nothing in the queue can be
 * satisfied and the set of unsatisfied effects stops changing between passes; all per-run state is
 * then cleared.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Mechanics;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.EffectProcessing.Items.ItemAscension;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public class ProcessEffectsSystem : BufferedExecuteSystem<EffectEntity>
    {
        /// <summary>
        /// Pairs of effect ids that were applied together during this run; cleared at the end of
        /// Execute.
        /// </summary>
        private readonly List<ProcessedEffect> _processed = new(32);
        /// <summary>
        /// The unsatisfied effects seen at the previous check; two identical checks in a row end
        /// the outer loop.
        /// </summary>
        private readonly List<EffectEntity> _claimedButUnsatisfied = new(32);

        private readonly IGroup<EffectEntity> _initiators;
        /// <summary>
        /// Non-initiator effects with an id, which are the candidates an initiator can trigger.
        /// </summary>
        private readonly IGroup<EffectEntity> _readyEffects;
        /// <summary>
        /// Effects to try in this pass; rebuilt after every successful application.
        /// </summary>
        private readonly List<EffectEntity> _processingQueue = new(32);

        private bool _allClaimedProcessed;
        private int _processingIndex;
        private readonly List<EffectEntity> _readyEffectsBuffer = new(32);

        public ProcessEffectsSystem(EffectContext effects)
        {
            _initiators = effects.GetGroup(EffectMatcher.AllOf(
                    EffectMatcher.Initiator,
                    EffectMatcher.EffectId)
                .NoneOf(EffectMatcher.AffectedAsInitiator));

            _readyEffects = effects.GetGroup(EffectMatcher.AllOf(
                    EffectMatcher.EffectId)
                .NoneOf(EffectMatcher.Initiator));
        }

        public override void Execute()
        {
            // Buffered because processing can mark the initiator AffectedAsInitiator, which
            // removes it from _initiators.
            foreach (EffectEntity initiator in _initiators.GetEntities(Buffer))
            {
                // The initiator sits at index 0 so it is tried first; any later refresh rebuilds
                // the queue from ready effects only.
                InitProcessingQueue(initiator);

                _allClaimedProcessed = false;

                while (_allClaimedProcessed == false)
                {
                    ResetProcessingIndex();

                    while (_processingQueue.Any() && _processingIndex < _processingQueue.Count)
                    {
                        EffectEntity effect = _processingQueue[_processingIndex];
                        _processingIndex++;
                        // The target is reselected on every try, against the current initiator.
                        effect.ReplaceTarget(SelectTargets.ForSingle(effect, initiator));

                        // For both the effect and the initiator, affections belonging to a pair
                        // already recorded with this effect are left out.
                        Affections affections = effect.ActiveAffections().Without(_processed, effect);
                        Affections initiatorAffections = initiator.ActiveAffections().Without(_processed, effect);

                        ProcessIfSatisfied(effect, affections, initiator, initiatorAffections);

                        // The whole queue is rechecked after every attempt. An empty queue counts
                        // as having no satisfied effects, because All over no items is true, and
                        // its empty unsatisfied list then ends the run.
                        if (NoMoreSatisfiedEffects(initiator))
                        {
                            CheckAllClaimedProcessed(affections, initiator, initiatorAffections);

                            break;
                        }
                    }
                }

                initiator.FinalizeAppliedEffectInitiator();
                
                // Only the first initiator is handled per Execute; any others stay in the group
                // for later runs.
                break;
            }

            Clear();
        }

        /// <summary>
        /// On success the effect is applied, its results are kept, it is flagged as affected, and
        /// the initiator–effect pair is recorded once. The queue is then rebuilt without effects
        /// now processed with the initiator, and the scan restarts from the head. An unsatisfied
        /// effect changes nothing.
        /// </summary>
        private void ProcessIfSatisfied(
            EffectEntity triggered, 
            Affections affections, 
            EffectEntity initiator,
            Affections initiatorAffections)
        {
            if (!triggered.Satisfied(affections, initiator, initiatorAffections))
                return;

            triggered.Affect(triggered, affections, initiator, initiatorAffections)
                .ThenAddAll(_processed);

            ReportAffected(triggered);

            // The check keeps the pair from being added twice when Affect has already returned it.
            if (UnprocessedTogether(initiator.EffectId, triggered.EffectId))
                _processed.Add(ProcessedEffect.From(initiator.EffectId, triggered.EffectId));

            RefreshProcessingQueue(initiator.EffectId);
            ResetProcessingIndex();
        }

        /// <summary>
        /// Setting AffectedAsInitiator on an initiator removes it from _initiators and makes it a
        /// candidate for the cleanup systems.
        /// </summary>
        private static void ReportAffected(EffectEntity triggered)
        {
            triggered.isAffected = true;
            if (triggered.isInitiator)
                triggered.isAffectedAsInitiator = true;
        } 
        
        private void ResetProcessingIndex() => _processingIndex = 0;

        private void InitProcessingQueue(EffectEntity initiator)
        {
            RefreshProcessingQueue(initiator.EffectId);
            _processingQueue.Insert(0, initiator);
        }

        /// <summary>
        /// Effects flagged RemainReadyAfterProcessed are always kept; other ready effects stay only
        /// until a pair with this initiator is recorded. Example: once effect 7 is processed with
        /// initiator 3, effect 7 leaves the queue unless it remains ready.
        /// </summary>
        private void RefreshProcessingQueue(int initiatorId)
        {
            _processingQueue.Clear();
            List<EffectEntity> readyEffects = _readyEffects.GetEntities(_readyEffectsBuffer);
            
            for (int i = 0; i < readyEffects.Count; i++)
            {
                EffectEntity effect = readyEffects[i];

                bool available = effect.isRemainReadyAfterProcessed || UnprocessedTogether(effect.EffectId, initiatorId);

                if (available) _processingQueue.Add(effect);
            }
        }

        private bool UnprocessedTogether(int effectId, int withEffectId) =>
            _processed.Together(effectId, withEffectId) == false;

        /// <summary>
        /// Ends the run when no queued effect is unsatisfied, or when the unsatisfied list equals
        /// the previous one in the same order. Otherwise this list is stored and another pass runs.
        /// Example: [A, B] followed by [A, B] ends the run; [A, B] followed by [B] stores [B] and
        /// tries again.
        /// </summary>
        private void CheckAllClaimedProcessed(Affections affections, EffectEntity initiator,
            Affections initiatorAffections)
        {
            List<EffectEntity> unsatisfied = UnsatisfiedEffects(affections, initiator, initiatorAffections);

            bool allClaimedProcessed = unsatisfied.SequenceEqual(_claimedButUnsatisfied) || unsatisfied.IsNullOrEmpty();

            if (allClaimedProcessed) _allClaimedProcessed = true;
            else
            {
                _claimedButUnsatisfied.Clear();
                _claimedButUnsatisfied.AddRange(unsatisfied);
            }
        }

        /// <summary>
        /// True only if every queued effect has a target and fails its check. Each effect's own
        /// affections are recomputed here, and the initiator's affections are filtered against that
        /// effect.
        /// </summary>
        private bool NoMoreSatisfiedEffects(EffectEntity initiator) =>
            _processingQueue.All(effect =>
                effect.hasTarget &&
                effect.Satisfied(
                    effect.ActiveAffections().Without(_processed, effect),
                    initiator,
                    initiator.ActiveAffections().Without(_processed, effect)
                ) == false);

        /// <summary>
        /// Unlike NoMoreSatisfiedEffects, every effect here is checked with the affections passed
        /// in, which were computed for the last attempted effect.
        /// </summary>
        private List<EffectEntity> UnsatisfiedEffects(Affections affections, EffectEntity initiator,
            Affections initiatorAffections) => _processingQueue
            .Where(e => e.Satisfied(affections, initiator, initiatorAffections) == false).ToList();

        /// <summary>
        /// Per-run reset. _processingQueue is not cleared here; the next InitProcessingQueue
        /// rebuilds it.
        /// </summary>
        private void Clear()
        {
            _processed.Clear();
            _claimedButUnsatisfied.Clear();
        }
    }
}
