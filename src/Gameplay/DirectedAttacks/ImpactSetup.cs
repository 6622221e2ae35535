/*
 * Component carrying the impact marker setup that the marker system instantiates for an attack
 * start.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class ImpactSetup : IComponent
    {
        public Behaviors.ImpactMarkerSetup Value;
    }
}
