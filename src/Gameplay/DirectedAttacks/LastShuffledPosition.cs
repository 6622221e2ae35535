/*
 * Component tracking an attack setup's current slot while shuffle rounds are planned.
 */
using Entitas;
using Gameplay.DirectedAttacks.Systems;

namespace Gameplay.DirectedAttacks
{
    public class LastShuffledPosition : IComponent
    {
        public DirectedAttackPointerPosition Value;
    }
}
