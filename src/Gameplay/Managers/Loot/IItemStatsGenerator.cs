/*
 * Builds Items from ItemPrototypeIds and rolls LootItem stats. GenerateAndRoll does both for many
 * ids and returns a list, and RegenerateWithNewRarity produces an Item for a different rarity.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using Mechanics;

namespace Gameplay.Managers.Loot
{
    public interface IItemStatsGenerator
    {
        Item GenerateByPrototypeId(ItemPrototypeId prototypeId);
        void RollLoot(IEnumerable<LootItem> items);

        List<LootItem> GenerateAndRoll(IEnumerable<ItemPrototypeId> prototypeIds);
    
        Item RegenerateWithNewRarity(Item item, ItemRarity rarity);
    }
}
