/*
 * Component holding the point and look-at target an attack start moves to after spawning.
 */
using Entitas;
using Gameplay.DirectedAttacks.Systems;

namespace Gameplay.DirectedAttacks
{
    public class StartingPosition : IComponent
    {
        public DirectedAttackPointerPosition Value;
    }
}
