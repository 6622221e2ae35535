/*
 * Holds dropped gold and items at a world position. It counts as empty only when the item list is
 * null or empty and gold is zero or less. The sequence constructor copies the given items into a
 * new list.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Sirenix.Serialization;

namespace Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot
{
    public class LootContainer
    {
        public Point WorldPos;

        public int Gold;
        public List<Item> Items;

        public bool IsEmpty => Items.IsNullOrEmpty() && Gold <= 0;

        public LootContainer(int gold = 0)
        {
            Gold = gold;
            Items = new List<Item>();
        }

        public LootContainer(IEnumerable<Item> items, int gold = 0)
        {
            Items = new List<Item>(items);
            Gold = gold;
        }
    }
}
