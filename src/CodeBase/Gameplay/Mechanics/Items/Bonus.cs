/*
 * Grades rise in value from E at 1 to S at 6, with None at 0 below all of them, so comparing the
 * numbers orders the grades.
 */
namespace CodeBase.Gameplay.Mechanics.Items
{
    public enum Bonus
    {
        None = 0,
        E = 1,
        D = 2,
        C = 3,
        B = 4,
        A = 5,
        S = 6
    }
}
