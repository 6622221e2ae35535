/*
 * Component holding a spawned attack's id; the primary index gives GetEntityWithDirectedAttackId.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.DirectedAttacks
{
    public class DirectedAttackId : IComponent
    {
        [PrimaryEntityIndex] public int Value;
    }
}
