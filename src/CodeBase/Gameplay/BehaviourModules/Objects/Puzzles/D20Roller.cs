/*
 * Rolls d20 values that never repeat the previous one; Roll stores each result as the value to
 * avoid next time.
 */
using System;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles
{
    public class D20Roller
    {
        private int _current;
        private readonly Random _random = new Random();
        
        public D20Roller(int current) => _current = current;

        public int Roll() => _current = RandomExcludeCurrent();

        private int RandomExcludeCurrent()
        {
            // Draws 1–19 because the upper bound is exclusive; a draw equal to the current value
            // becomes 20.
            int result = _random.Next(1, 20);
            if (result == _current) 
                result = 20;
            return result;
        }
    }
}
