/*
 * One possible drop: an item prototype id and its chance. Rolled and Item are hidden from the
 * inspector, and neither the copy constructor nor Clone copies them. A clone therefore starts
 * unrolled, with no item.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot
{
    public class LootItem
    {
        public double Chance;
        public ItemPrototypeId ItemPrototypeId;

        [HideInInspector] public bool Rolled;
        [HideInInspector] public Item Item;

        public LootItem(ItemPrototypeId itemPrototypeId, double chance)
        {
            ItemPrototypeId = itemPrototypeId;
            Chance = chance;
        }

        public LootItem() {}

        public LootItem(LootItem other)
        {
            Chance = other.Chance;
            ItemPrototypeId = other.ItemPrototypeId;
        }

        public virtual LootItem Clone()
        {
            return new LootItem(this);
        }
    }
}
