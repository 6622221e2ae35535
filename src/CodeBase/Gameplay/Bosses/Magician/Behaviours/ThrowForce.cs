/*
 * Serializable pair of FloatValue components for a throw's X and Y.
 */
using System;
using Common;

namespace CodeBase.Gameplay.Bosses.Magician.Behaviours
{
    [Serializable]
    public class ThrowForce
    { 
        public FloatValue X;
        public FloatValue Y;
    }
}
