/*
 * Base class for wearable armor. The constructor stores the name, the Armor value in Stats, the
 * required level, an inventory sprite loaded from a resource path and a width-by-height grid
 * footprint. Subclasses add only their ItemType and footprint shape. Using the item hands it to
 * the gear system's TryEquip and returns that result.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using CodeBase.View.Core.Tooltip;
using Gameplay.GridItemContainers;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
    public abstract class Armor : Item
    {
        public override Item PerformAction()
        {
            return Game.Gear.TryEquip(this);
        }

        protected Armor() { }

        protected Armor(string name, int armor, int levelReq, int width, int height, string imagePath)
        {
            Name = name;
            Stats[global::Mechanics.StatsMain.Armor] = armor;
            RequiredLevel = levelReq;
            Graphics.InventoryImage = ResourceManager.Get<Sprite>(imagePath);
            ContainerPlacement = new ContainerPlacement(width, height);
        }
        
        
        public override TooltipModel TooltipModel(bool isEquipped, GearSlotTypeId? gearSlotTypeId, bool isComparable)
        {
            TooltipModel tooltipModel = base.TooltipModel(isEquipped, gearSlotTypeId, isComparable);

            // Adds these rows after the base tooltip rows, in this order: armor, level
            // requirement, ascension level, sell price.
            tooltipModel.AddArmor(Stats[global::Mechanics.StatsMain.Armor]);
            tooltipModel.AddLevelRequirement(RequiredLevel);
            tooltipModel.AddAscensionLevel(Ascension.Level);
            tooltipModel.AddSellPrice(Price);

            return tooltipModel;
        }
    }
}
