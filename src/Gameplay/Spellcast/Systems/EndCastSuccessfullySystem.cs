/*
 * Reacts when the EndCasting flag is added. For each entity that is casting and has a Conductor
 * and a CastIndex, it clears both flags, ends the conductor's cast at that index and removes
 * CastIndex.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;

namespace Gameplay.Spellcast.Systems
{
    public class EndCastSuccessfullySystem : ReactiveSystem<GameEntity>
    {
        private const int DefaultCastingIndex = 1;

        public EndCastSuccessfullySystem(GameContext game)
            : base(game)
        {
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.EndCasting.Added());

        /// <summary>
        /// Entities without CastIndex are not handled here, so their EndCasting flag stays set.
        /// </summary>
        protected override bool Filter(GameEntity caster) =>
            caster.isCasting && caster.hasConductor && caster.hasCastIndex;

        protected override void Execute(List<GameEntity> casters)
        {
            foreach (var caster in casters)
            {
                caster.isCasting = false;
                // Clearing the flag lets a later EndCasting addition trigger this system again.
                caster.isEndCasting = false;
                caster.Conductor.EndCasting(caster.hasCastIndex
                    ? caster.CastIndex
                    : DefaultCastingIndex);
                caster.With(x => x.RemoveCastIndex(), caster.hasCastIndex);
            }
        }
    }
}
