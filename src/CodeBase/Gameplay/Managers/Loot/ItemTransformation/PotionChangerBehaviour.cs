/*
 * Upgrades the potions in a constrained inventory. Improved items are created first, emptied items
 * are then removed and destroyed, and finally the new items are appended.
 */
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.ItemContainers;
using Assets.CodeBase.View.Controllers;
using View.Controllers.Items.Trade;

namespace CodeBase.Gameplay.Managers.Loot.ItemTransformation
{
    public class PotionChangerBehaviour : ControllerBase
    {
        public ConstrainedInventory ItemContainer;

        public void ChangePotion()
        {
            PotionChanger changer = new PotionChanger();
            // Results already in the container are dropped, so only newly made items are added.
            var items = ItemContainer.Items.Select(item => changer.ImprovePotion(item)).
                Where(improved => !ItemContainer.Items.Contains(improved)).
                ToList();

            // ToList snapshots the matches, since removing from the list while enumerating it is
            // not allowed.
            foreach (Item empty in ItemContainer.Items.Where(item => item.Quantity <= 0).
                ToList())
            {
                ItemContainer.Items.Remove(empty);
                ItemGameCache.Destroy(empty);
            }

            ItemContainer.Items.AddRange(items);
        }
    }
}
