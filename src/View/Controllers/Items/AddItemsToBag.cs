/*
 * StartAdding runs two coroutines side by side. One generates each listed prototype and adds it to
 * the inventory without equipping it, waiting Seconds between items. The other, if AddGold is set,
 * adds Gold every Seconds while the inventory holds less than 10000 gold.
 */
using System.Collections;
using System.Collections.Generic;
using Gameplay.Managers.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine;
using Zenject;

namespace View.Controllers.Items {
    public class AddItemsToBag : MonoBehaviour {
        public List<ItemPrototypeId> ItemsToAdd;
        public float Seconds = 0.2f;
        public int Gold = 187;
        public bool AddGold = true;

        private Inventory _inventory;
        private IItemStatsGenerator _itemStatsGenerator;

        [Inject]
        private void Construct(Inventory inventory, IItemStatsGenerator itemStatsGenerator) {
            _inventory = inventory;
            _itemStatsGenerator = itemStatsGenerator;
        }

        public void StartAdding() {
            StartCoroutine(AddItems());
            if (AddGold)
                StartCoroutine(AddGoldOverTime());
        }


        private IEnumerator AddGoldOverTime() {
            // The check comes before each add, so the total can overshoot: 9900 plus 187 gives
            // 10087, and then the loop stops.
            while (_inventory.Gold < 10000) {
                _inventory.AddGold(Gold);
                yield return new WaitForSeconds(Seconds);
            }
        }

        private IEnumerator AddItems() {
            foreach (var item in ItemsToAdd) {
                AddItem(item);
                yield return new WaitForSeconds(Seconds);
            }
        }

        private void AddItem(ItemPrototypeId key) {
            var item = _itemStatsGenerator.GenerateByPrototypeId(key);
            // An unknown prototype is logged and skipped, and the loop still waits Seconds before
            // the next item.
            if (item == null) {
                Debug.Log(key + " not found");
                return;
            }

            _inventory.AddItemNoEquip(item);
        }

        private ItemPrototypeId ResolveItemKey(string key) =>
            (ItemPrototypeId)System.Enum.Parse(typeof(ItemPrototypeId), key, true);
    }
}
