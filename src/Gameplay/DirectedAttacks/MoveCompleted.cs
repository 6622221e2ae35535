/*
 * Flag set when an attack start or a shuffle stack finishes its current move.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class MoveCompleted : IComponent
    {
    }
}
