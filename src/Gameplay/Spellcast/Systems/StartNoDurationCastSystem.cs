/*
 * Starts casts that have no duration. It acts on entities that gain StartCasting, have a Conductor
 * and a CastIndex, have no CastDuration and are not casting. For each, it starts the conductor at
 * that index and swaps StartCasting for Casting. Such a cast lasts until EndCasting is added or an
 * interrupt removes it.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Spellcast.Systems
{
    public class StartNoDurationCastSystem : ReactiveSystem<GameEntity>
    {
        public StartNoDurationCastSystem(GameContext game)
            : base(game)
        {
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.StartCasting.Added());

        /// <summary>
        /// Requiring no CastDuration keeps this system apart from StartCastByDurationSystem, which
        /// triggers on the same flag; entities without CastIndex are ignored here.
        /// </summary>
        protected override bool Filter(GameEntity caster) =>
            caster.hasConductor && !caster.isCasting && caster.hasCastIndex && !caster.hasCastDuration;

        protected override void Execute(List<GameEntity> casters)
        {
            foreach (var caster in casters)
            {
                caster.Conductor.StartCasting(caster.CastIndex);
                caster.isStartCasting = false;
                caster.isCasting = true;
            }
        }
    }
}
