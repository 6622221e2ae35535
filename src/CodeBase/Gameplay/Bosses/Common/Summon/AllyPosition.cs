/*
 * Left2 and Right2 have no explicit value, so they follow Right as 3 and 4. None (0) is the
 * default.
 */
namespace CodeBase.Gameplay.Bosses.Common.Summon
{
    public enum AllyPosition
    {
        None = 0,
        Left = 1,
        Right = 2,
        Left2,
        Right2
    }
}
