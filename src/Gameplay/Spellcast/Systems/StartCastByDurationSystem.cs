/*
 * Starts timed casts. It acts on entities that gain StartCasting together with CastDuration, have
 * a Conductor and are not already casting. For each, it starts the conductor, with CastIndex when
 * present, sets CastLeft to the full duration, sets Casting and clears StartCasting.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Spellcast.Systems
{
    public class StartCastByDurationSystem : ReactiveSystem<GameEntity>
    {
        public StartCastByDurationSystem(GameContext game)
            : base(game)
        {
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher
                .AllOf(GameMatcher.StartCasting, GameMatcher.CastDuration).Added());

        /// <summary>
        /// Entities that are already casting are skipped, and their StartCasting flag stays set.
        /// </summary>
        protected override bool Filter(GameEntity caster) =>
            caster.hasCastDuration && caster.hasConductor && !caster.isCasting;

        protected override void Execute(List<GameEntity> casters)
        {
            foreach (var caster in casters)
            {
                if (caster.hasCastIndex)
                {
                    caster.Conductor.StartCasting(caster.CastIndex);
                }
                else
                {
                    caster.Conductor.StartCasting();
                }

                // For example, a CastDuration of 2 gives CastLeft 2; when CastLeft is later
                // removed, EndCastSuccessfullyByDurationSystem ends the cast.
                caster.ReplaceCastLeft(caster.CastDuration);
                caster.isCasting = true;
                // Clearing StartCasting lets a later addition of it start a new cast.
                caster.isStartCasting = false;
            }
        }
    }
}
