/*
 * Always contributes one ItemLootable for a fixed prototype id to the loot list.
 */
using System.Collections.Generic;
using Gameplay.Mechanics.Loot.Lootables;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using InControl;
using Mechanics;

namespace Gameplay.Mechanics.Loot
{
    [Preserve]
    public class OneItem : ILoot
    {
        public ItemPrototypeId ItemPrototypeId;

        public void AddToLoot(List<ILootable> lootList) =>
            lootList.Add(new ItemLootable(ItemPrototypeId));
    }
}
