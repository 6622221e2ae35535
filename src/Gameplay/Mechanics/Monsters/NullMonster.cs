/*
 * Each call returns a fresh Monster built with its parameterless constructor.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters;

namespace Gameplay.Mechanics.Monsters
{
    public static class NullMonster
    {
        public static Monster New()
        {
            return new Monster();
        }
    }
}
