/*
 * A serializable record of how much durability a given spender costs for one item type.
 */
using Gameplay.EffectProcessing.Items.ItemAscension;
using Mechanics;
using Sirenix.OdinInspector;

namespace CodeBase.Gameplay.Mechanics.Items.Durability
{
    /// <summary>
    /// Odin attributes draw the struct's fields inside a box titled Cost, within a horizontal
    /// group, and hide the struct's own label.
    /// </summary>
    [HorizontalGroup("Cost")]
    [BoxGroup("Cost/Cost")] [HideLabel]
    [System.Serializable] public struct DurabilityCost
    {
        public ItemType ItemType;
        public ItemDurabilitySpender Spender;
        public int Cost;
    }
}
