namespace Gameplay.Bosses.Midgets
{
    /// <summary>
    /// Attack animation indexes of the midget boss, 1-based as EnemyConductor.PlayAttack takes
    /// them: Attack1 is the sacrificial strike, Attack2 the directed pike throw.
    /// </summary>
    public static class BattleAnimEvent
    {
        public const int DirectedThrow = 2;
    }
}
