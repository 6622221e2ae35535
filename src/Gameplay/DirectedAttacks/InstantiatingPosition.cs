/*
 * Component holding the point and look-at target where an attack start is spawned.
 */
using Entitas;
using Gameplay.DirectedAttacks.Systems;

namespace Gameplay.DirectedAttacks
{
    public class InstantiatingPosition : IComponent
    {
        public DirectedAttackPointerPosition Value;
    }
}
