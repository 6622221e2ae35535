/*
 * Boss phase enum with Unknown as zero, then First through Fifth.
 */
namespace Gameplay.Bosses
{
    public enum BossPhase
    {
        Unknown,
        First,
        Second,
        Third,
        Fourth,
        Fifth
    }
}
