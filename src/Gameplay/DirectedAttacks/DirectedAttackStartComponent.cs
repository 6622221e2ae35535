/*
 * Flag component marking spawned attack starts, which triggers impact marker display.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class DirectedAttackStartComponent : IComponent
    {
    }
}
