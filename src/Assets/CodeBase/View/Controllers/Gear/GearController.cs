/*
 * Keeps the equipped items in the GearData slots and keeps player stats, ring skills, the offhand
 * holding skill and the cape dodge spell in step with them, raising SlotItemChanged on each
 * change. Every equip path (TryEquip, TryAddItem) goes through Equip, and every removal path
 * (DestroyItem, RemoveItem by id, TakeItem) goes through RemoveItem(GearSlot). Init runs from
 * OnAwake before any slot reads; it binds the slot controllers and creates the empty shield that
 * Offhand returns when no offhand is equipped. Show and Hide toggle the canvas group, the doll and
 * the visibility event together.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Gear;
using Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Items.Offhands;
using Assets.CodeBase.Gameplay.Mechanics.Items.Rings;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components.Animation;
using CodeBase.Gameplay.Mechanics.Skills;
using CodeBase.StaticData.Data;
using CodeBase.View.Core.Tooltip;
using Gameplay.EffectProcessing;
using StaticData.Data;
using System;
using System.Linq;
using Common.Extensions;
using UnityEngine;
using View.Controllers.Items;

namespace Assets.CodeBase.View.Controllers.Gear
{
	public class GearController : ControllerBase, ISubInventory
	{
		public event Action<SlotItemChangedArgs> SlotItemChanged;
		public event Action<bool> OnVisibilityChanged;

		public TooltipRings TooltipRings;
		private GearData GearData => GameData.GearData;

		public GearSlotController[] SlotControllers;
		public CanvasGroup CanvasGroup;
		public HeroConductor Doll;
		public ItemPrototype EmptyShieldPrototype;

		public HoldingSkill HoldingSkill { get; set; }
		public DodgeSpell DodgeSpell { get; set; }

		public Weapon Weapon => GearData.SlotsByType[GearSlotTypeId.Weapon].Item as Weapon;
		/// <summary>
		/// Offhand is null only before Init has run, so RefreshHoldingSkill picks up the empty
		/// shield's HoldingSkill when the offhand slot is empty.
		/// </summary>
		public Offhand Offhand => (GearData.SlotsByType[GearSlotTypeId.Offhand].Item as Offhand) ?? _emptyShield;
		public Cape Cape => GearData.SlotsByType[GearSlotTypeId.Cape].Item as Cape;

		public Ring Ring1 => GearData.SlotsByType[GearSlotTypeId.Ring1].Item as Ring;
		public Ring Ring2 => GearData.SlotsByType[GearSlotTypeId.Ring2].Item as Ring;
		public Ring Ring3 => GearData.SlotsByType[GearSlotTypeId.Ring3].Item as Ring;
		public Ring Ring4 => GearData.SlotsByType[GearSlotTypeId.Ring4].Item as Ring;

		private Offhand _emptyShield;

		/// <summary>
		/// Builds a new array on each read, in Ring1 to Ring4 order, with null for any empty ring
		/// slot.
		/// </summary>
		public Ring[] Rings => new[] { Ring1, Ring2, Ring3, Ring4 };
		public WeaponHitFxData WeaponMoveSet => (GearData.SlotsByType[GearSlotTypeId.Weapon].Item as Weapon)?.WeaponHitFxData;
		/// <summary>
		/// Sums the Armor stat over occupied slots, for example 5 and 12 give 17, and 0 when
		/// nothing is equipped.
		/// </summary>
		public float TotalGearArmor => GearData.Slots.Where(slot => slot.Item != null).Sum(slot => slot.Item.Stats[StatsMain.Armor]);
		public bool WeaponIsEquipped => Weapon != null;

		protected override void OnAwake()
		{
			base.OnAwake();
			Init();
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Raises SlotItemChanged for every slot so listeners match the loaded data before the
			// panel is hidden.
			RefreshSlots();
			Doll?.gameObject.SetActive(false);
			this.DeactivateGameObject();
		}

		public void RefreshSlots()
		{
			foreach (GearSlotController gearSlot in SlotControllers)
			{
				gearSlot.Refresh();
				OnSlotItemChanged(gearSlot.SlotTypeId, gearSlot.Slot.Item);
			}
		}

		public void Init()
		{
			// When GearData holds no slots, each slot controller initializes itself instead of
			// binding to a saved slot; GearData.Cache runs only after all controllers are set up.
			var slotsIsEmpty = GearData.Slots.IsNullOrEmpty();
			foreach (GearSlotController gearSlot in SlotControllers)
			{
				if (slotsIsEmpty)
					gearSlot.InitForNewPlayer();
				else
					gearSlot.Init(GearData.SlotsByType[gearSlot.SlotTypeId], this);
			}

			GearData.Cache();
			
			// The clone is made once with IsPrototype cleared, so repeated Init calls keep the
			// same empty shield instance.
			if (_emptyShield == null)
			{
				_emptyShield = (Offhand)EmptyShieldPrototype.Item.Clone().With(x => x.IsPrototype = false);
			}
		}

		public void DestroyItem(Item item)
		{
			// Matches by InstanceId, so other copies of the same prototype in other slots are left
			// alone.
			GearSlot slot = GearData.Slots.FirstOrDefault(x => x.Item != null && x.Item.InstanceId == item.InstanceId);
			if (slot != null)
			{
				slot.Item.MarkInvalid();
				RemoveItem(slot);
			}
		}

		public Item GetItem(ItemType itemType)
		{
			// Returns the item of the first slot with this type, which is null when that slot is
			// empty even if another slot of the type is filled.
			return GearData.Slots
				.Where(slot => slot.SlotType == itemType)
				.Select(slot => slot.Item)
				.FirstOrDefault();
		}

		public void RemoveItem(GearSlot slot)
		{
			// Stats removal and ring cleanup both read slot.Item, so they must run before the slot
			// is cleared.
			Player.Stats.RemoveItemStats(slot.Item);
			RefreshRingSkills(slot, removing: true);

			slot.Item = null;
			OnSlotItemChanged(slot.TypeId, null);

			if (slot.SlotType == ItemType.Offhand)
			{
				Game.Gear.RefreshHoldingSkill();
			}

			if (slot.SlotType == ItemType.Cape)
			{
				RefreshDodgeSpell();
			}
		}

		public Item TryEquip(Item item)
		{
			// Needs at least one slot of the item's type and a high enough level. A free slot
			// wins; otherwise a ring replaces the slot at TooltipRings.ActiveRingIndex (index 2
			// gives the third ring slot in Slots order) and any other type replaces the first
			// slot. Returns the displaced item, null for a free slot, or the item itself when
			// nothing was equipped.
			var typeSlots = GearData.Slots.Where(slot => slot.SlotType == item.ItemType).ToList();
			if (typeSlots.Count > 0 && item.RequiredLevel <= Player.Level)
			{
				GearSlot slot = typeSlots.Find(s => s.IsFree)
				                ?? (item.ItemType == ItemType.Ring
					                ? typeSlots[TooltipRings.ActiveRingIndex]
					                : typeSlots.First());
				return Equip(slot, item);
			}
			return item;
		}

		public Item Equip(GearSlot slot, Item item)
		{
			Item replacedItem = null;
			if (slot.Item == null)
			{
				slot.Item = item;
				Player.Stats.AddItemStats(item);
				RefreshRingSkills(slot, removing: false);
			}
			else
			{
				Item itemInSlot = slot.Item;
				// Ring cleanup and stats removal for the old item happen before the new item is
				// placed, then its stats and ring skill are applied.
				RefreshRingSkills(slot, removing: true);
				Player.Stats.RemoveItemStats(slot.Item);
				
				slot.Item = item;
				Player.Stats.AddItemStats(item);
				RefreshRingSkills(slot, removing: false);
				replacedItem = itemInSlot;
			}

			OnSlotItemChanged(slot.TypeId, slot.Item);

			if (slot.SlotType == ItemType.Offhand)
			{
				RefreshHoldingSkill();
			}

			if (slot.SlotType == ItemType.Cape)
			{
				RefreshDodgeSpell();
			}

			return replacedItem;
		}

		public void RefreshHoldingSkill()
		{
			HoldingSkill?.CleanUp();
			// The old skill is cleaned up before the swap; the new one is then initialized with
			// the player, the hero entity and the Block imprint.
			HoldingSkill = Offhand?.HoldingSkill;
			HoldingSkill?.Initialize(Player);
			HoldingSkill?.SetOwnerEntity(Game.Hero.HeroEntity);
			HoldingSkill?.SetImprints(new[] { Repo.Effects.ImprintFor(EffectTypeId.Block) });
		}

		public void RefreshDodgeSpell()
		{
			DodgeSpell?.CleanUp();
			DodgeSpell = Cape?.DodgeSpell;
			DodgeSpell?.Initialize(Player);
		}

		public void RefreshRingSkills(GearSlot slot, bool removing)
		{
			// Only ring slots are handled; the cast expects the slot to hold a Ring.
			if (!slot.TypeId.IsRing())
				return;

			var ring = (Ring)slot.Item;

			if (removing)
			{
				ring.CleanUp();
				return;
			}

			ring.Initialize(Player);
		}

		public void OnSlotItemChanged(GearSlotTypeId slotTypeId, Item item)
		{
			SlotItemChanged?.Invoke(new SlotItemChangedArgs(slotTypeId, item));
		}

		public void Show()
		{
			CanvasGroup.SetVisibleAndInteractable(true);
			foreach (GearSlotController gearSlot in SlotControllers)
			{
				Doll?.SetItemClips(gearSlot.Slot.Item, gearSlot.SlotTypeId.ToItemType());
			}
			Doll?.gameObject.SetActive(true);
			OnVisibilityChanged?.Invoke(true);
			this.ActivateGameObject();
		}

		public void Hide()
		{
			CanvasGroup.SetVisibleAndInteractable(false);
			Doll?.gameObject.SetActive(false);
			OnVisibilityChanged?.Invoke(false);
			this.DeactivateGameObject();
		}

		public bool Matches(ItemPrototypeId id)
		{
			Item item = Repo.Items.GetOriginalPrototype((int)id);
			// True when any slot type equals the prototype's item type; an unknown prototype
			// compares against null and gives false.
			return GearData.Slots.Any(x => x.SlotType == item?.ItemType);
		}

		public bool TryAddItem(Item item, out Item residue)
		{
			// Only fills a free slot and never replaces; residue stays the item when no slot is
			// free or the level is too low, and Equip into a free slot returns null, so true means
			// equipped.
			residue = item;
			GearSlot slot = GearData.Slots.Find(slot => slot.SlotType == item.ItemType && slot.IsFree);
			if (slot != null && item.RequiredLevel <= Player.Level)
			{
				residue = Equip(slot, item);
			}

			return residue == null;
		}

		public Item RemoveItem(ItemPrototypeId id)
		{
			GearSlot slot = FindSlotWithItem(id);
			if (slot == null)
			{
				return null;
			}

			Item item = slot.Item;
			RemoveItem(slot);
			return item;
		}

		public Item TakeItem(ItemPrototypeId id) => RemoveItem(id);

		public bool Contains(ItemPrototypeId id)
		{
			return FindSlotWithItem(id) != null;
		}

		public bool CanTryAddItem => true;

		private GearSlot FindSlotWithItem(ItemPrototypeId id)
		{
			// Finds the first occupied slot whose item has this prototype id.
			return GearData.Slots.Find(x => !x.IsFree && x.Item.PrototypeId == (int)id);
		}
	}
}
