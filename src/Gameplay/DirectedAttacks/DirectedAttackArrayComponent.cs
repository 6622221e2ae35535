/*
 * Entitas component that holds the array asset the array systems expand into attack setups.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class DirectedAttackArrayComponent : IComponent
    {
        public Behaviors.Array.DirectedAttackArray Value;
    }
}
