/*
 * Reacts to item entities that gain Broken while carrying both Ascension and Item. Weapons and
 * shields are reset to their original prototype's stats and effects, and a separate refresh
 * request is raised so their stats get recalculated. Any other item is taken out of the inventory
 * and marked invalid. For every item, a failure animation then plays with its inventory image, and
 * the trigger entity is flagged Destructed so the item cleanup systems destroy it.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Mechanics.Items;
using View.Controllers.Items;
using Entitas;
using Infrastructure.Injection;
using View.Controllers.ItemResolve;
using System.Collections.Generic;
using CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class BreakItemSystem : ReactiveSystem<ItemEntity>
    {
        private readonly LazyResolve<IItemResolveDisplay> _itemResolveDisplay;
        private readonly LazyResolve<Inventory> _inventory;
        private readonly LazyResolve<HeroController> _hero;
        private readonly AffectionContext _affections;

        public BreakItemSystem(ItemContext items, AffectionContext affections, 
            LazyResolve<IItemResolveDisplay> itemResolveDisplay, LazyResolve<Inventory> inventory, 
            LazyResolve<HeroController> hero) : base(items)
        {
            _affections = affections;
            _itemResolveDisplay = itemResolveDisplay;
            _inventory = inventory;
            _hero = hero;
        }

        protected override ICollector<ItemEntity> GetTrigger(IContext<ItemEntity> context) =>
            context.CreateCollector(ItemMatcher.Broken.Added());

        /// <summary>
        /// The collector only records that Broken was added, so the components are checked again
        /// here in case one was removed before Execute ran.
        /// </summary>
        protected override bool Filter(ItemEntity entity) => 
            entity.isBroken && entity.hasAscension && entity.hasItem;

        protected override void Execute(List<ItemEntity> entities)
        {
            foreach (var itemEntity in entities)
            {
                var item = itemEntity.Item;
                
                // The item is changed or removed first; only then is the failure shown and the
                // trigger entity retired.
                BreakOrResetStats(item);
                _itemResolveDisplay.Value.PlayFailed(item.Graphics.InventoryImage);
                TextMessage(item);

                // Destructed is a cleanup component, so only this trigger entity is destroyed at
                // cleanup; the Item object itself lives on unless BreakArmorAndRing invalidated
                // it.
                itemEntity.isDestructed = true;
            }
        }

        private void TextMessage(Item item)
        {
            var name = item.Name;
        }

        private void BreakOrResetStats(Item item)
        {
            if (item.IsWeaponOrShield())
            {
                ResetWeaponAndShield(item);
                RequestStatRecalculate(item);
                return;
            }

            BreakArmorAndRing(item);
        }

        /// <summary>
        /// The item keeps its identity but loses its progress: damage scaling is emptied if
        /// present, the level drops to 1, and the stats are overwritten from the original
        /// prototype. The Durable and Broken flags are then set on its Ascension.
        /// </summary>
        private void ResetWeaponAndShield(Item item)
        {
            item.DamageScaling?.Clear();
            item.Ascension.Level = 1;
            
            var prototype = Repo.Items.GetOriginalPrototype(item.PrototypeId);
            item.Stats.CopyOf(prototype.Stats);

            item.Ascension.Durable = true;
            item.Ascension.Broken = true;
            RevertEffectsToPrototype(item, prototype);
        }

        /// <summary>
        /// An item with a null effect list is left as it is. Otherwise the list is emptied and
        /// refilled from the prototype, and it stays empty when the prototype has no effects.
        /// </summary>
        private static void RevertEffectsToPrototype(Item item, Item prototype)
        {
            if (item.Effects == null)
                return;
                
            item.Effects.Clear();
                
            if (prototype.Effects != null)
                item.Effects.AddRange(prototype.Effects);
        }

        /// <summary>
        /// A new item entity holding the same Item is created, so whichever system handles
        /// RequestItemRefresh sees the reset stats.
        /// </summary>
        private void RequestStatRecalculate(Item item) => 
            CreateItemEntity.Empty().AddItem(item).isRequestItemRefresh = true;

        /// <summary>
        /// The inventory removal goes by prototype id, with the int id cast to the ItemPrototypeId
        /// enum.
        /// </summary>
        private void BreakArmorAndRing(Item item)
        {
            _inventory.Value.TakeItem((Assets.CodeBase.StaticData.EntityIds.ItemPrototypeId)item.PrototypeId);
            item.MarkInvalid();
        }
    }
}
