/*
 * Targeting modes; SetsExternally is zero, so an unset field means external targeting.
 */
namespace Mechanics
{
    public enum EffectTargeting
    {
        SetsExternally = 0,
        InitiatorTarget = 1,
        InitiatorProducer = 2,
        Producer = 3,
        TargetAllies = 4,
        Allies = 5,
        Nothing = 6
    }
}
