/*
 * Wiki entries from Unknown at 0 through Wind at 19. The zero-padded literals are decimal in C#,
 * so 008 and 009 are eight and nine.
 */
namespace CodeBase.Gameplay.Wiki
{
    public enum WikiId
    {
        Unknown = 000,
        FastStrikes = 001,
        StrongStrikes = 002,
        Dodge = 003,
        Vibrance = 004,
        Combo = 005,
        Enchant = 006,
        Block = 007,
        Parry = 008,
        Riposte = 009,
        Deflect = 010,
        Wound = 011,
        DOTStatus = 012,
        ItemResolve = 013,
        Charge = 014,
        Lightning = 015,
        Dropper = 016,
        Mirrors = 017,
        InterruptCast = 018,
        Wind = 019
    }
}
