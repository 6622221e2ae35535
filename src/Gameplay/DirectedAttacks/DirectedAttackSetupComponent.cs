/*
 * Component holding the setup behaviour that an attack setup entity is built from.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class DirectedAttackSetupComponent : IComponent
    {
        public Behaviors.DirectedAttackSetup Value;
    }
}
