/*
 * Id given to setups before spawning; it is non-unique and is later copied into DirectedAttackId.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.DirectedAttacks
{
    public class PregeneratedDirectedAttackId : IComponent
    {
        [EntityIndex] public int Value;
    }
}
