/*
 * Freezes a target's animation while any unfinished stopping affection points at it, and restores
 * normal speed once none remain. A collector notes affections that enter or leave that group.
 * Execute groups the collected affections by target and recounts the group for each of those
 * targets.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;
using Assets.CodeBase.Gameplay.Mechanics;
using System.Linq;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
    public class SetAnimationStopStateSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
    {
        private readonly IGroup<AffectionEntity> _stoppers;
        private readonly ICollector<AffectionEntity> _addedOrRemoved;

        public SetAnimationStopStateSystem(AffectionContext affections)
        {
            _stoppers = affections.GetGroup(AffectionMatcher
                .AllOf(AffectionMatcher.AnimationStop, AffectionMatcher.Target)
                .NoneOf(AffectionMatcher.ProcessingFinished));
            
            _addedOrRemoved = _stoppers.CreateCollector(GroupEvent.AddedOrRemoved);
        }

        public override void Execute()
        {
            if (_addedOrRemoved.collectedEntities.Count == 0)
            {
                return;
            }

            // Collected entities for which IsSafeEnabled is false are skipped, so their target is
            // not updated this pass. They are still cleared below.
            foreach (var gameEntities in _addedOrRemoved.collectedEntities
                .Where(x => x.IsSafeEnabled())
                .GroupBy(x => x.Target))
            {
                IAffectable on = gameEntities.Key;
                var containsStopper = Stoppers(on) > 0;

                // Any count of one or more gives speed 0, so two stoppers act like one. Speed
                // returns to 1 only when the last stopper on the target has left the group.
                on.Appearance.SetForcedAnimationSpeed(containsStopper ? 0 : 1);
            }
            
            _addedOrRemoved.ClearCollectedEntities();
        }

        private int Stoppers(IAffectable on) => 
            _stoppers.GetEntities(Buffer)
                .Count(x => x.Target == on);

        public void TearDown()
        {
            _addedOrRemoved.ClearCollectedEntities();
            _addedOrRemoved.Deactivate();
        }
    }
}
