/*
 * Shows a loot container's items and gold as a list of LootItemController rows and moves them to
 * the player when a row is clicked, Grab All is pressed or F is pressed. Set rebuilds the rows
 * from the container, and Show supplies the container controller that Update reads every frame to
 * close the window once the hero walks away. Taken items go into Inventory and are collected in a
 * set that Close hands to OnCloseCallback and then clears.
 */
using Assets.CodeBase.Common;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using CodeBase.View.Controllers.Hero;
using Sound;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using View.Controllers.Items;
using Zenject;
using Object = UnityEngine.Object;

namespace Assets.CodeBase.View.Controllers.Loot
{
	public class LootController : ControllerBase
	{
		public GameObject LootItemPref;
		public GameObject LootList;
		public Button BtnClose;
		public Button BtnGrabAll;

		/// <summary>
		/// Receives the same set instance that is cleared right after the call, so a receiver must
		/// copy it to keep it.
		/// </summary>
		public Action<HashSet<Item>> OnCloseCallback;

		private readonly List<LootItemController> _lootItemControllers = new List<LootItemController>();
		private readonly HashSet<Item> _itemsTaken = new HashSet<Item>();

		private CameraController _cameraController;
		private ItemLootContainerController _lootContainerController;
		private LootContainer _loot;
		private Inventory _inventory;
		private ISoundService _sounds;
		private HeroController _hero;

		[Inject]
		void Construct(CameraController cameraController, Inventory inventory, ISoundService sounds, HeroController hero)
		{
			_hero = hero;
			_inventory = inventory;
			_cameraController = cameraController;
			_sounds = sounds;
		}

		protected override void OnEnabled()
		{
			BtnClose.onClick.AddListener(Close);
			// Closes only when every item fit into the inventory.
			BtnGrabAll.onClick.AddListener(() => { if (TryGrabAll()) Close(); });
		}

		protected override void OnDisabled()
		{
			BtnClose.onClick.RemoveAllListeners();
			BtnGrabAll.onClick.RemoveAllListeners();
		}

		public override void Update()
		{
			// Relies on Show having set _lootContainerController before the object becomes active.
			CheckHeroTooFar();
			CheckFKeyPressed();
		}

		public void Set(LootContainer loot)
		{
			// Clear also empties the taken set, so items not yet reported through Close are
			// dropped.
			Clear();
			_loot = loot;

			foreach (Item itm in _loot.Items)
			{
				LootItemController lootItemController = InitItemGameObject();
				lootItemController.Set(itm, () => OnLootItemClick(lootItemController));
			}

			// Add gold to the list if it exists
			if (_loot.Gold > 0)
			{
				// The gold row has no Item; its amount is read through LootItemController.Gold.
				LootItemController lootItemController = InitItemGameObject();
				lootItemController.Set(_loot.Gold, () => OnLootGoldClick(lootItemController));
			}
		}

		public void Show(ItemLootContainerController lootContainerController)
		{
			_sounds.SoundUI.Play(GeneralSoundClip.OpenLootBag);
			_lootContainerController = lootContainerController;
			gameObject.SetActive(true);
		}

		public void Close()
		{
			// The callback and clearing run even when already inactive, so a second Close reports
			// an empty set.
			if (gameObject.activeSelf)
			{
				_sounds.SoundUI.Play(GeneralSoundClip.CloseLootBag);
				gameObject.SetActive(false);
			}
			
			OnCloseCallback?.Invoke(_itemsTaken);
			_itemsTaken.Clear();
		}

		private void CheckHeroTooFar()
		{
			// Only the X distance counts: container at x 10, hero at x 13.5 and
			// ActiveDistanceToPlayer 3 give 3.5, which closes the window.
			float distance = _lootContainerController.transform.position.XDistanceTo(_hero.WorldPosition);
			if (distance >= _lootContainerController.ActiveDistanceToPlayer)
				Close();
		}

		private void CheckFKeyPressed()
		{
			if (Input.GetKeyDown(KeyCode.F) && TryGrabAll())
			{
				Close();
			}
		}

		private LootItemController InitItemGameObject()
		{
			GameObject itemGameObject = Object.Instantiate(LootItemPref);
			var lootItemController = itemGameObject.GetComponent<LootItemController>();
			lootItemController.transform.SetParent(LootList.transform);
			lootItemController.transform.SetUnityZAndScale();
			// This list drives the close-on-empty checks in the click handlers.
			_lootItemControllers.Add(lootItemController);
			return lootItemController;
		}

		private bool TakeItem(LootItemController lootItemController)
		{
			if (_inventory.TryAddItem(lootItemController.Item))
			{
				// Remove the taken item from the bag
				_loot.Items.Remove(lootItemController.Item);
				_itemsTaken.Add(lootItemController.Item);

				// Destroy the game object, and remove the controller from the list
				RemoveItemGameObject(lootItemController);
				return true;
			}

			// Player is out of space, inform the player
			SceneTextMaker.PlayerMessage("SceneMessag/InventoryFull".LocalizeOrWarnAndUseTerm(), Color.red);
			return false;
		}

		private void TakeGold(LootItemController lootItemController)
		{
			Player.Get.Inventory.AddGold(lootItemController.Gold);
			// Zeroing the container's gold means a reopened container gets no gold row.
			_loot.Gold = 0;
			RemoveItemGameObject(lootItemController);
		}

		private void Clear()
		{
			if (_lootItemControllers.IsNullOrEmpty())
				return;

			// Walks backwards because RemoveItemGameObject removes entries from the list during
			// the loop.
			for (int i = _lootItemControllers.Count; i-- > 0;)
				RemoveItemGameObject(_lootItemControllers[i]);

			_lootItemControllers.Clear();
			_itemsTaken.Clear();
		}

		private void RemoveItemGameObject(LootItemController lootItemController)
		{
			lootItemController.CleanUp();
			_lootItemControllers.Remove(lootItemController);
			Destroy(lootItemController.gameObject);
		}

		private bool TryGrabAll()
		{
			var allTaken = true;
			var somethingTaken = false;
			
			// Backwards for the same reason; a row that fails to fit stays, makes the result false
			// and keeps the window open, while gold never affects the result. Gold for a taken
			// item row reads 0 because CleanUp reset it.
			for (int i = _lootItemControllers.Count; i-- > 0;)
			{
				LootItemController lic = _lootItemControllers[i];
				if (lic.Item != null)
				{
					var taken = TakeItem(lic);
					allTaken &= taken;
					somethingTaken |= taken;
				}
				if (lic.Gold > 0)
				{
					TakeGold(lic);
				}
			}

			if (somethingTaken)
			{
				_sounds.SoundUI.Play(GeneralSoundClip.GrabAllLoot);
			}
			
			return allTaken;
		}

		private void OnLootItemClick(LootItemController lootItemController)
		{
			if (TakeItem(lootItemController))
			{
				_sounds.SoundUI.Play(GeneralSoundClip.TakeItem);
				// Closes once the last row is gone.
				if (_lootItemControllers.Count == 0)
				{
					Close();
				}
			}
		}

		private void OnLootGoldClick(LootItemController lootItemController)
		{
			TakeGold(lootItemController);
			if (_lootItemControllers.Count == 0)
			{
				Close();
			}
		}
	}
}
