/*
 * Component holding pending shuffle rounds; the shuffle system pops one round per completed move.
 */
using Entitas;
using System.Collections.Generic;
using Gameplay.DirectedAttacks.Systems;

namespace Gameplay.DirectedAttacks
{
    public class ShuffleRoundsStack : IComponent
    {
        public Stack<ShuffleRound> Value;
    }
}
