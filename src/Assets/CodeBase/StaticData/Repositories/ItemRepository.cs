/*
 * Loads every item prototype from Resources and hands out clones of them by prototype id. The
 * constructor reads default hit effects per weapon type before loading, because any weapon whose
 * asset leaves WeaponHitFxData unset is given its type's default. After loading, it picks
 * prototype 8 as the initial weapon and flags each stored item as a prototype. Get returns a clone
 * with that flag cleared, while GetOriginalPrototype, the indexer, All and AllByTypeAndLevel
 * return the stored prototypes themselves.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.StaticData.Data;
using StaticData.Data;
using StaticData.Repositories;
using UnityEngine;
using WeaponType = Assets.CodeBase.Gameplay.Mechanics.Items.WeaponType;

namespace Assets.CodeBase.StaticData.Repositories
{
    public class ItemRepository
    {
        public Weapon InitialWeapon;
        public const string ItemsRoot = "Gameplay/Items/";
        public readonly Dictionary<int, Item> ItemsByPrototypeId = new();
        private readonly Dictionary<WeaponType, WeaponHitFxData> _weaponHitFxDictionary;

        public ItemRepository()
        {
            _weaponHitFxDictionary = new WeaponHitFxLoader().LoadDefault();
            LoadPrototypes();
            
            // Stores the prototype instance itself, not a clone. The lookup throws if id 8 is
            // absent, and the cast throws if that item is not a Weapon.
            InitialWeapon = (Weapon) ItemsByPrototypeId[8];

            foreach (Item itemPrototype in ItemsByPrototypeId.Values) 
                itemPrototype.IsPrototype = true;
        }

        private void LoadPrototypes()
        {
            foreach (ItemPrototype itemPrototype in Resources.LoadAll<ItemPrototype>("Data/Items"))
            {
                // Dictionary.Add throws on a repeated PrototypeId, so two assets sharing an id
                // stop the load.
                ItemsByPrototypeId.Add((int) itemPrototype.PrototypeId, itemPrototype.Item);

                if (itemPrototype.Item is Weapon weapon)
                    SetHitFxToDefaultIfEmpty(weapon);
            }
        }

        private void SetHitFxToDefaultIfEmpty(Weapon weapon)
        {
            // Needs an entry for the weapon's WeaponType among the defaults; a weapon that has its
            // own data is left as is.
            if (weapon.WeaponHitFxData == null) 
                weapon.WeaponHitFxData = _weaponHitFxDictionary[weapon.WeaponType];
        }

        /// <summary>
        /// Clones the stored prototype and clears IsPrototype on the clone; an unknown id yields
        /// null.
        /// </summary>
        public Item Get(int id) => 
            ItemsByPrototypeId
                .TryGetValue(id, out Item prototypedItemToCopy) 
                    ? prototypedItemToCopy.Clone().With(x => x.IsPrototype = false) 
                    : null;
        
        public Item Get(ItemPrototypeId prototypeId) => Get((int)prototypeId); 
        
        /// <summary>
        /// Changes made to this instance show up in every later Get clone.
        /// </summary>
        public Item GetOriginalPrototype(int id) => 
            ItemsByPrototypeId.TryGetValue(id, out Item prototypedItemToCopy) 
                ? prototypedItemToCopy : null;
        

        public IEnumerable<Item> All() => 
            ItemsByPrototypeId
                .Select(x => x.Value);
        
        /// <summary>
        /// The level bounds are inclusive, so minLvl 3 and maxLvl 5 keep items of level 3, 4 and 5;
        /// ItemType.Any matches every type.
        /// </summary>
        public IEnumerable<Item> AllByTypeAndLevel(Mechanics.ItemType type, int minLvl, int maxLvl) => 
            ItemsByPrototypeId
                .Values
                .Where(i => (i.ItemType == type || type == Mechanics.ItemType.Any) && i.ItemLevel >= minLvl && i.ItemLevel <= maxLvl);

        public Item this[ItemPrototypeId prototypeId] => 
            ItemsByPrototypeId.TryGetValue((int) prototypeId, out Item prototypedItemToCopy) 
                    ? prototypedItemToCopy
                    : null;

        private Item AddItem(ItemPrototypeId prototypeId, Item item)
        {
            item.PrototypeId = (int) prototypeId;
            
            // An id already present keeps its stored item, but the passed item still gets the id
            // and is returned.
            if (!ItemsByPrototypeId.ContainsKey(item.PrototypeId))
                ItemsByPrototypeId.Add((int) prototypeId, item);
            
            return item;
        }
    }
}
