/*
 * On every execute, pairs each interrupt event (ConductorEvent, Conductor and Interrupted) with
 * the casting entities whose Conductor equals it by ==. It cancels those casts by clearing Casting
 * and removing CastDuration, CastLeft and CastIndex when present. Conductor.EndCasting is not
 * called on this path.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Spellcast.Systems
{
    public class RemoveInterruptedCastsSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _casters;
        private readonly IGroup<GameEntity> _interrupts;

        public RemoveInterruptedCastsSystem(GameContext game)
        {
            _casters = game.GetGroup(GameMatcher.AllOf(GameMatcher.Casting, GameMatcher.Conductor));
            _interrupts = game.GetGroup(GameMatcher.AllOf(GameMatcher.ConductorEvent, GameMatcher.Conductor,
                GameMatcher.Interrupted));
        }

        public override void Execute()
        {
            foreach (var interrupt in _interrupts)
            {
                // Iterates a copy held in Buffer, because clearing Casting removes the entity from
                // _casters during the loop.
                foreach (var caster in _casters.GetEntities(Buffer))
                {
                    if (interrupt.Conductor == caster.Conductor)
                    {
                        caster.isCasting = false;
                        // CastDuration goes before CastLeft, so the CastLeft removal fails the
                        // by-duration end system's filter and does not count as a success.
                        caster.Do(x => x.RemoveCastDuration(), caster.hasCastDuration);
                        caster.Do(x => x.RemoveCastLeft(), caster.hasCastLeft);
                        caster.Do(x => x.RemoveCastIndex(), caster.hasCastIndex);
                    }
                }
            }
        }
    }
}
