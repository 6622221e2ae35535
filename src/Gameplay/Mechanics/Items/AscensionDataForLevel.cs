/*
 * Serializable data for one ascension level: the chance to upgrade and the list of possible
 * durability outcomes.
 */
using System.Collections.Generic;

namespace Gameplay.Mechanics.Items
{
    [System.Serializable]
    public class AscensionDataForLevel
    {
        public float UpgradeChance;
        public List<DurabilityData> DataForDurability = new List<DurabilityData>();
    }
}
