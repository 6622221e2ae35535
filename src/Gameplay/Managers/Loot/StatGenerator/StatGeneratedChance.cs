/*
 * Grades C to S with values one to three, then S jumps to five.
 */
namespace Gameplay.Managers.Loot.StatGenerator
{
    public enum StatGeneratedChance
    {
        None = 0,
        C = 1,
        B = 2,
        A = 3,
        S = 5
    }
}
