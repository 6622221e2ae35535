/*
 * Maps the trade window's tab index to an item predicate. Indexes 0 to 4 select weapons, armor,
 * miscellaneous, all, and buyback. Buyback items appear only under the last tab, because every
 * other predicate excludes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace View.Controllers.Items.Trade
{
    public class TradeTabsFilter
    {
        /// <summary>
        /// The item types that the armor tab counts as armor.
        /// </summary>
        private static readonly HashSet<ItemType> ArmorTypes = new HashSet<ItemType>
        {
            ItemType.Amulet,
            ItemType.Belt,
            ItemType.Body,
            ItemType.Boots,
            ItemType.Cape,
            ItemType.Helmet,
            ItemType.Offhand,
            ItemType.Gloves
        };
        
        private static readonly Func<Item, bool> WeaponFilter = (i) => i.ItemType == ItemType.Weapon && !i.Buyback;
        private static readonly Func<Item, bool> ArmorFilter = (i) => ArmorTypes.Contains(i.ItemType) && !i.Buyback;

        /// <summary>
        /// Misc takes everything that is neither a weapon nor one of the armor types.
        /// </summary>
        private static readonly Func<Item, bool> MiscFilter = (i) => !WeaponFilter(i) && !ArmorFilter(i) && !i.Buyback;
        
        private static readonly Func<Item, bool> AllFilter = (i) => !i.Buyback;
        
        private static readonly Func<Item, bool> BuybackFilter = (i) => i.Buyback;
        
        private readonly Func<Item, bool>[] _tabFilters =
        {
            WeaponFilter,
            ArmorFilter,
            MiscFilter,
            AllFilter,
            BuybackFilter
        };

        public List<Item> Filter(IEnumerable<Item> items, int tabIndex)
        {
            // The index must be between 0 and 4; any other value makes the array access throw.
            return items.Where(_tabFilters[tabIndex]).ToList();
        }
    }
}
