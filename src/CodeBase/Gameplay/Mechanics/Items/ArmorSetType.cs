/*
 * Armor set kinds: Magical (0, the default), Light (1) and Heavy (2).
 */
namespace CodeBase.Gameplay.Mechanics.Items
{
    public enum ArmorSetType
    {
        Magical = 0,
        Light = 1,
        Heavy = 2
    }
}
