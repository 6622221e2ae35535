/*
 * Ends a timed cast once its CastLeft component has been removed. It clears Casting, removes
 * CastDuration and any CastIndex, and calls Conductor.EndCasting with that index, or 1 when the
 * entity has none. The filter checks that CastLeft has not come back and that the entity still has
 * CastDuration and Conductor.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Spellcast.Systems
{
    public class EndCastSuccessfullyByDurationSystem : ReactiveSystem<GameEntity>
    {
        private const int DefaultCastingIndex = 1;

        public EndCastSuccessfullyByDurationSystem(GameContext game)
            : base(game)
        {
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.CastLeft.Removed());

        /// <summary>
        /// An interrupted cast has its CastDuration removed along with CastLeft, so it fails this
        /// check and is not ended as a success.
        /// </summary>
        protected override bool Filter(GameEntity caster) =>
            caster.hasCastDuration && caster.hasConductor && !caster.hasCastLeft;

        protected override void Execute(List<GameEntity> casters)
        {
            foreach (var caster in casters)
            {
                caster.isCasting = false;
                caster.RemoveCastDuration();
                // The index is read before CastIndex is removed on the next line.
                var castingIndex = caster.hasCastIndex ? caster.CastIndex : DefaultCastingIndex;
                if (caster.hasCastIndex)
                    caster.RemoveCastIndex();
                caster.Conductor.EndCasting(castingIndex);
            }
        }
    }
}
