namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
    /// <summary>
    /// Explicit values from 0 to 8, stored by number.
    /// </summary>
    public enum MoveNodeType
    {
        FastMove = 0,
        ChargedMove = 1,
        Charging = 2,
        TimedFastAttackCondition = 3,
        ChargeTimeCondition = 4,
        RequiredPauseCondition = 5,
        Riposte = 6,
        SpecialMove = 7,
        Empty = 8
    }
}
