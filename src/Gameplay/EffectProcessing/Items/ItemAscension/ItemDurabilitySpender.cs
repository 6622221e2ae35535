/*
 * Actions that spend item durability, with explicit values starting at DamageReceived zero.
 */
namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public enum ItemDurabilitySpender
    {
        DamageReceived = 0,
        Blocking = 1,
        Parrying = 2,
        Walking = 3,
        DamageInflicted = 4,
        Dodging = 5
    }
}
