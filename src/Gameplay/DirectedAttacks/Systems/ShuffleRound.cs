/*
 * Plain data for one planned swap: each attack's target slot, the wait before moving, the move
 * duration and both attacks' pregenerated ids.
 */
using UnityEngine;

namespace Gameplay.DirectedAttacks.Systems
{
    public class ShuffleRound
    {
        public DirectedAttackPointerPosition Attack1Position;
        public DirectedAttackPointerPosition Attack2Position;
        public float Delay;
        public float Duration;
        public int Attack1Id;
        public int Attack2Id;
    }
}
