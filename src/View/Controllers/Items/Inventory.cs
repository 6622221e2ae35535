/*
 * Coordinates the bag UI. It stores gold in the progress data, routes items through five
 * sub-inventories in a fixed priority order, and drives the panel between the hidden, generic and
 * quest states. Adding, taking and lookup calls filter that order with each sub-inventory's
 * Matches, so the quick bar and gear get an item before the quest list, the generic grid and the
 * residue spawner. Setting State repositions the container and toggles the two panels, but only
 * when the value actually changes. Gold changes update the on-screen counter and, for gains, the
 * lifetime total that drives an achievement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Services.Progress;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Core.Selection;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;
using Assets.CodeBase.View.UI.QuickBar;
using Assets.Entitas;
using Data.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace View.Controllers.Items
{
	public class Inventory : MonoBehaviour
	{
		public RectTransform Container;
		public GenericInventory Generic;
		public QuestInventory Quest;
		public Toggle GenericTab;
		public Toggle QuestTab;
		public TextMeshProUGUI GoldAmount;
		
		public Vector2 HiddenPosition;
		public Vector2 VisiblePosition;
		
		public enum StateType
		{
			Hidden,
			GenericTab,
			QuestTab
		}
		
		/// <summary>
		/// The setter ignores repeated assignments, so UpdateState runs once per real change.
		/// </summary>
		public StateType State
		{
			get => _state;
			set
			{
				if(_state == value)
					return;
				
				_state = value;
				
				UpdateState();
			}
		}

		public ISoundService Sounds => _sounds;

		public int Gold
		{
			get => _progress.Progress.InventoryData.Gold;
			set => _progress.Progress.InventoryData.Gold = value;
		}

		public int TotalGold => _progress.Progress.InventoryData.TotalGold;
		
		private StateType _state;
		
		private IProgressService _progress;
		private QuickBarController _quickBar;
		private ISubInventory[] _orderedSubInventories;
		private ResidueSpawner _residueSpawner;
		private GearController _gear;
		private ISoundService _sounds;

		[Inject]
		private void Construct(IProgressService progress,
			QuickBarController quickBar,
			GearController gear,
			ResidueSpawner residueSpawner,
			ISoundService sounds)
		{
			_sounds = sounds;
			_residueSpawner = residueSpawner;
			_gear = gear;
			_quickBar = quickBar;
			_progress = progress;
		}

		private void Awake()
		{
			// The order here is the routing priority for every add, take and lookup; it reads the
			// injected fields, so injection must already have happened.
			_orderedSubInventories = new ISubInventory[]
			{
				_quickBar,
				_gear,
				Quest,
				Generic,
				_residueSpawner
			};
		}

		private void Start()
		{
			GenericTab.onValueChanged.AddListener(OnGenericTabClick);
			QuestTab.onValueChanged.AddListener(OnQuestTabClick);
			// _state already holds Hidden, the enum's first value, so this assignment does not
			// call UpdateState.
			State = StateType.Hidden;
			UpdateGoldAmount();
		}

		/// <summary>
		/// Only positive amounts raise TotalGold and show a message; the achievement update is sent
		/// on every gain once the total reaches 10000, and Gold is clamped at zero afterwards.
		/// </summary>
		public void AddGold(int value)
		{
			Gold += value;
			UpdateGoldAmount();
			if (value > 0)
			{
				_sounds.PlayGoldAdded();
				
				_progress.Progress.InventoryData.TotalGold += value;
				
				if(_progress.Progress.InventoryData.TotalGold >= 10000)
					CreateEntity.AsAchievementUpdate(AchievementTypeId.Reach10000Gold, 1);
				
				SceneTextMaker.PlayerMessage(string.Format(ScenarioExtensions.LocalizeOrWarnAndUseTerm("SceneMessag/AddedGold"), value), Color.yellow);
			}
			
			if (Gold < 0)
				Gold = 0;
		}

		/// <summary>
		/// Removing more gold than is held leaves Gold at zero because of the final clamp.
		/// </summary>
		public void RemoveGold(int value)
		{
			Gold -= value;
			UpdateGoldAmount();
			if (value > 0)
			{
				_sounds.PlayGoldAdded();
				SceneTextMaker.PlayerMessage(string.Format(ScenarioExtensions.LocalizeOrWarnAndUseTerm("SceneMessag/RemoveGold"), value), Color.yellow);
			}
			
			if (Gold < 0)
				Gold = 0;
		}

		/// <summary>
		/// Skips sub-inventories whose CanTryAddItem is false and stops at the first one that
		/// accepts the item; the full-bag sound plays only when none accepts it.
		/// </summary>
		public bool TryAddItem(Item item)
		{
			foreach (ISubInventory subInventory in EnumerateMatching((ItemPrototypeId)item.PrototypeId))
			{
				if (subInventory.CanTryAddItem && subInventory.TryAddItem(item, out Item _))
					return true;
			}

			_sounds.SoundUI.Play(Sound.GeneralSoundClip.InventoryFull);
			return false;
		}

		/// <summary>
		/// Unlike TryAddItem, this ignores CanTryAddItem and plays no sound; the residue spawner is
		/// the last candidate in the order.
		/// </summary>
		public void AddItemWithResidueDrop(Item item)
		{
			foreach (ISubInventory subInventory in EnumerateMatching((ItemPrototypeId)item.PrototypeId))
			{
				if(subInventory.TryAddItem(item, out Item residue))
					break;
			}
		}
		
		/// <summary>
		/// Uses the same routing but without the gear controller, so the item is never equipped.
		/// </summary>
		public void AddItemNoEquip(Item item)
		{
			foreach (ISubInventory subInventory in EnumerateMatchingNoGear((ItemPrototypeId)item.PrototypeId))
			{
				if(subInventory.TryAddItem(item, out Item residue))
					break;
			}
		}

		public void RemoveItem(ItemPrototypeId id)
		{
			_sounds.SoundUI.Play(Sound.GeneralSoundClip.LostItem);
			MatchSubInventory(id).RemoveItem(id);
		}
		
		/// <summary>
		/// Non-stackable prototypes are removed whole, while stackable ones are taken through the
		/// sub-inventory's TakeItem, which for the quest list takes one unit.
		/// </summary>
		public Item TakeItem(ItemPrototypeId id)
		{
			ISubInventory subInventory = MatchSubInventory(id);
			_sounds.SoundUI.Play(Sound.GeneralSoundClip.LostItem);
			
			if (Repo.Items.GetOriginalPrototype((int)id) is not StackableItem)
				return subInventory.RemoveItem(id);

			return subInventory.TakeItem(id);
		}

		/// <summary>
		/// Checks every matching sub-inventory instead of only the first one, because an item may
		/// sit in any of them.
		/// </summary>
		public bool Contains(ItemPrototypeId id)
		{
			foreach (ISubInventory subInventory in EnumerateMatching(id))
			{
				if (subInventory.Contains(id))
					return true;
			}

			return false;
		}

		private void UpdateGoldAmount()
		{
			// Amounts above 99999 are shown in whole thousands through integer division, so 123456
			// shows "123K" while 99999 shows "99999".
			GoldAmount.text = _progress.Progress.InventoryData.Gold > 99999 ? $"{_progress.Progress.InventoryData.Gold / 1000}K" : $"{_progress.Progress.InventoryData.Gold}";
		}

		private IEnumerable<ISubInventory> EnumerateMatching(ItemPrototypeId id)
		{
			foreach (ISubInventory orderedSubInventory in _orderedSubInventories)
			{
				if (orderedSubInventory.Matches(id))
					yield return orderedSubInventory;
			}
		}
		
		private IEnumerable<ISubInventory> EnumerateMatchingNoGear(ItemPrototypeId id)
		{
			IEnumerable<ISubInventory> subInventories = _orderedSubInventories.Except(new[] {_gear});
			
			foreach (ISubInventory orderedSubInventory in subInventories)
			{
				if (orderedSubInventory.Matches(id))
					yield return orderedSubInventory;
			}
		}

		/// <summary>
		/// Returns the highest-priority match, or null when no sub-inventory matches.
		/// </summary>
		private ISubInventory MatchSubInventory(ItemPrototypeId id)
		{
			return _orderedSubInventories.FirstOrDefault(inventory => inventory.Matches(id));
		}

		/// <summary>
		/// When an item is held, the tab that fits its kind opens instead of always the generic
		/// tab.
		/// </summary>
		public void OpenInventory()
		{
			_sounds.SoundUI.Play(Sound.GeneralSoundClip.OpenBag);
			if (Selected.Item != null)
			{
				MatchInventoryStateToSelected();
				return;
			}

			State = StateType.GenericTab;
		}
		
		public void CloseInventory()
		{
			_sounds.SoundUI.Play(Sound.GeneralSoundClip.CloseBag);
			State = StateType.Hidden;
		}

		public void MatchInventoryStateToSelected()
		{
			if (Selected.Item == null)
				return;
			
			State = Selected.Item.QuestItem ? StateType.QuestTab : StateType.GenericTab;
		}
		
		private void UpdateState()
		{
			// Both panels are turned off first, so exactly one is active in a visible state and
			// none when hidden.
			Generic.gameObject.SetActive(false);
			Quest.gameObject.SetActive(false);

			switch (State)
			{
				case StateType.Hidden:
					Container.anchoredPosition = HiddenPosition;
					break;
				
				case StateType.GenericTab:
					Generic.gameObject.SetActive(true);
					// Turning the generic toggle on raises OnGenericTabClick, which plays the tab
					// sound and sets State to GenericTab again; the setter then returns early
					// because the value is unchanged.
					if (QuestTab.isOn)
						GenericTab.isOn = true;
					break;
				
				case StateType.QuestTab:
					Quest.gameObject.SetActive(true);
					break;
				
				default:
					// Thrown for values outside the three defined states.
					throw new ArgumentOutOfRangeException();
			}

			if(State != StateType.Hidden)
				Container.anchoredPosition = VisiblePosition;
		}

		private void OnItemResolved(ItemResolveArgs e)
		{
			if (e.Broken)
			{
				// A broken item is removed from the list that matches its kind, and
				// Gear.DestroyItem runs only when that removal reports false.
				if (e.Item.QuestItem ? !Quest.RemoveItem(e.Item) : !Generic.RemoveItem(e.Item, true))
					Gear.DestroyItem(e.Item);
			}
		}

		private void OnGenericTabClick(bool on)
		{
			if(!on)
				return;
			
			_sounds.SoundUI.Play(Sound.GeneralSoundClip.GenericTabSelected);
			State = StateType.GenericTab;
		}
		
		private void OnQuestTabClick(bool on)
		{
			if(!on)
				return;
			
			_sounds.SoundUI.Play(Sound.GeneralSoundClip.QuestTabSelected);
			State = StateType.QuestTab;
		}

		/// <summary>
		/// A null hand means an item was just put down, and a non-null hand means one was just
		/// taken.
		/// </summary>
		public void PlayItemTakePutSound(Item draggingItem)
		{
			if (draggingItem == null)
			{
				Sounds.SoundUI.Play(Sound.GeneralSoundClip.PutItem);
				return;
			}
			
			Sounds.SoundUI.Play(Sound.GeneralSoundClip.TakeItem);
		}

		/// <summary>
		/// Stores the container's current anchored position so it can serve as the visible
		/// position.
		/// </summary>
		private void RecordVisiblePosition()
		{
			VisiblePosition = Container.anchoredPosition;
		}

		private void RecordHiddenPosition()
		{
			HiddenPosition = Container.anchoredPosition;
		}
	}
}
