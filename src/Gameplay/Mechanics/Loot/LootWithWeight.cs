/*
 * Pairs one loot entry with a selection weight, which defaults to 1.
 */
namespace Gameplay.Mechanics.Loot
{
    public class LootWithWeight
    {
        public ILoot Loot;
        
        public float Weight = 1f;
    }
}
