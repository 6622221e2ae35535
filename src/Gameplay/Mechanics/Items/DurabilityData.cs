/*
 * One durability outcome with its generation weight and a decrease chance that defaults to 1.
 */
namespace Gameplay.Mechanics.Items
{
    [System.Serializable]
    public class DurabilityData
    {
        public int Durability;
        public float GeneratedChance;
        public float DecreasedChance = 1;
    }
}
