/*
 * Keeps each target's silence count matched to the unfinished silence affections aimed at it. A
 * collector records affections that enter or leave that group. On each Execute the collected
 * affections are grouped by target, and each of those targets gets a fresh count.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Assets.CodeBase.Gameplay.Mechanics;
using System.Linq;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
    public class AddSilenceStateSystem : BufferedExecuteSystem<AffectionEntity>, ITearDownSystem
    {
        private readonly IGroup<AffectionEntity> _silenceAppliers;
        private readonly ICollector<AffectionEntity> _addedOrRemoved;

        public AddSilenceStateSystem(AffectionContext affections)
        {
            _silenceAppliers = affections.GetGroup(AffectionMatcher
                .AllOf(AffectionMatcher.Silence, AffectionMatcher.Target)
                .NoneOf(AffectionMatcher.ProcessingFinished));
            
            _addedOrRemoved = _silenceAppliers.CreateCollector(GroupEvent.AddedOrRemoved);
        }

        public override void Execute()
        {
            foreach (var gameEntities in _addedOrRemoved.collectedEntities.GroupBy(x => x.Target))
            {
                IAffectable on = gameEntities.Key; 
                on.State.SetSilenced(Silences(on));
            }
            
            _addedOrRemoved.ClearCollectedEntities();
        }

        /// <summary>
        /// Counts across the whole live group rather than the collected batch. For example, if one
        /// of two silences on a target finishes, it has left the group, so the target is set to 1.
        /// </summary>
        private int Silences(IAffectable on) => 
            _silenceAppliers.GetEntities(Buffer)
                .Count(x => x.Target == on);

        public void TearDown()
        {
            _addedOrRemoved.ClearCollectedEntities();
            _addedOrRemoved.Deactivate();
        }
    }
}
