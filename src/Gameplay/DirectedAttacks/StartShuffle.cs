/*
 * Flag marking a shuffle stack whose attacks have all reached their starting positions.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class StartShuffle : IComponent
    {
    }
}
