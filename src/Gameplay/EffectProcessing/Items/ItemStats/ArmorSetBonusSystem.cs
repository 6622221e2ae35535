/*
 * Keeps the armor-set bonus in step with equipment changes. Any batch of new equip or unequip
 * requests finishes every existing set-bonus affection and then checks the player's gear. If all
 * six FullSet slots hold items of one ArmorSetType, set-bonus stat affections are created for that
 * type. A BonusDisplayRefreshRequest entity is always raised afterwards for
 * DisplayBuildSetBonusSystem.
 */
using System.Collections.Generic;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.Entitas;
using CodeBase.Gameplay.Mechanics.Items;
using Data.Stats;
using Entitas;
using Gameplay.EffectProcessing.Affection;

namespace Gameplay.EffectProcessing.Items.ItemStats
{
    public class ArmorSetBonusSystem : ReactiveSystem<ItemEntity>
    {
        /// <summary>
        /// The order matters: slot 0, Body, supplies the set type the other five slots are compared
        /// against. DisplayBuildSetBonusSystem also reads this array to decide which slot frames to
        /// tint.
        /// </summary>
        public static readonly GearSlotTypeId[] FullSet = 
        {
            GearSlotTypeId.Body,
            GearSlotTypeId.Gloves,
            GearSlotTypeId.Head,
            GearSlotTypeId.Boots,
            GearSlotTypeId.Weapon,
            GearSlotTypeId.Offhand
        };

        /// <summary>
        /// Each set type grants +10 to one main stat. Only these three types have entries, so a
        /// completed set of any other type cannot be looked up here.
        /// </summary>
        private static readonly Dictionary<ArmorSetType, StatCoefficient[]> SetBonuses = new()
        {
            [ArmorSetType.Light] = new StatCoefficient[]
            {
                new(global::Mechanics.StatsMain.Agility, 10f)
            },
            [ArmorSetType.Magical] = new StatCoefficient[]
            {
                new(global::Mechanics.StatsMain.Intelligence, 10f)
            },
            [ArmorSetType.Heavy] = new StatCoefficient[]
            {
                new(global::Mechanics.StatsMain.Strength, 10f)
            }
        };
        
        private readonly IGroup<AffectionEntity> _setBonus;
        
        public ArmorSetBonusSystem(ItemContext items, AffectionContext affectionContext) : base(items) => 
            _setBonus = affectionContext.GetGroup(AffectionMatcher.SetBonus);

        protected override ICollector<ItemEntity> GetTrigger(IContext<ItemEntity> context) =>
            context.CreateCollector(ItemMatcher.AnyOf(
                ItemMatcher.EquippedRequest,
                ItemMatcher.UnequippedRequest).Added());

        /// <summary>
        /// Requests already flagged Destructed are dropped. If none remain, the batch is skipped
        /// without recomputing.
        /// </summary>
        protected override bool Filter(ItemEntity entity) => 
            !entity.isDestructed;

        protected override void Execute(List<ItemEntity> entities)
        {
            // Old bonuses are finished before recomputing, so a set that stays complete does not
            // stack a second bonus. The work runs once per batch however many requests arrived.
            RemovePreviousSetBonus();
            CheckFullSetEquipped();
            
            CreateItemEntity.Empty().isBonusDisplayRefreshRequest = true;
        }

        private void RemovePreviousSetBonus()
        {
            foreach (var setBonusEntity in _setBonus) 
                setBonusEntity.isProcessingFinished = true;
        }

        private void CheckFullSetEquipped()
        {
            var gearData = Player.Get.GameData.GearData;

            GearSlotTypeId Slot(int i) => FullSet[i];

            // For example, Heavy items in all six slots give Strength +10. An empty slot anywhere,
            // or Light gloves in an otherwise Heavy set, gives no bonus.
            var first = ItemInSlot(gearData, Slot(0));

            if (first == null || !AllItemsAreSameSet(gearData, first.ArmorSetType))
                return;
            
            CreateSetBonusAffection(first.ArmorSetType);
        }

        private bool AllItemsAreSameSet(GearData gearData, ArmorSetType armorSetType)
        {
            // The loop starts at 1 because slot 0 was already read by the caller to pick the set
            // type.
            for (int i = 1; i < FullSet.Length; i++)
            {
                var item = ItemInSlot(gearData, FullSet[i]);

                if (item == null || item.ArmorSetType != armorSetType)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The SlotsByType indexer expects every FullSet slot to exist in the gear data; a slot
        /// that is present but empty yields a null item.
        /// </summary>
        private Item ItemInSlot(GearData gear, GearSlotTypeId slot) => 
            gear.SlotsByType[slot].Item;

        /// <summary>
        /// Every created affection is flagged SetBonus, which lets RemovePreviousSetBonus and
        /// DisplayBuildSetBonusSystem find it.
        /// </summary>
        private void CreateSetBonusAffection(ArmorSetType armorSetType)
        {
            var setBonus = SetBonuses[armorSetType];

            foreach (var statCoefficient in setBonus)
            {
                CreateAffectionEntity
                    .Empty()
                    .AddProducer(Player.Get)
                    .AddTarget(Player.Get)
                    .AddStatChanged(statCoefficient.Stat, statCoefficient.Coefficient)
                    .isSetBonus = true;
            }
        }
    }
}
