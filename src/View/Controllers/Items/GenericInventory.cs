/*
 * Implements the general grid bag, which accepts every item prototype and builds its container
 * model from the saved inventory data when Initialize runs. Left clicks trade items between the
 * grid and the shared Selected.Item hand: they pick an item up, put the held one down, swap, or
 * merge stacks of the same prototype. Right clicks pick an item up, perform its action, and try to
 * return any leftover to the cell it came from. Registered click processors, starting with a split
 * processor, get a click on an item before it is picked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Services;
using Assets.CodeBase.Data.Services.Progress;
using Assets.CodeBase.Gameplay.GridItemContainers;
using Assets.CodeBase.Gameplay.Mechanics.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Items;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Core.Selection;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;
using Assets.CodeBase.View.ItemContainers;
using Data.Services;
using Gameplay.GridItemContainers;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace View.Controllers.Items
{
	public class GenericInventory : ContainerGameObject, IInitializable, IPointerClickHandler, ISubInventory
	{
		/// <summary>
		/// Processors are asked in HashSet enumeration order, and the first one that returns true
		/// consumes the click.
		/// </summary>
		private readonly HashSet<IInventoryClickProcessor> _clickProcessors = new HashSet<IInventoryClickProcessor>
		{
			new SplitItemClickProcessor()
		};

		private IProgressService _progress;
		private IDisposable _leftMouseStream;
		private IDisposable _rightMouseStream;
		private Inventory _inventory;

		[Inject]
		private void Construct(IProgressService progress, Inventory inventory)
		{
			_inventory = inventory;
			_progress = progress;
		}

		/// <summary>
		/// Reads _progress, so it must run after Construct has injected it.
		/// </summary>
		public void Initialize()
		{
			Initialize(new ContainerModel(_progress.Progress.InventoryData.ContainerData));
			this.DeactivateGameObject();
		}

		/// <summary>
		/// Always true, so this grid accepts any item that reaches it in the Inventory priority
		/// order.
		/// </summary>
		public bool Matches(ItemPrototypeId id)
		{
			return true;
		}

		public Item RemoveItem(ItemPrototypeId id)
		{
			return RemoveItem((int)id, false);
		}

		public Item TakeItem(ItemPrototypeId id)
		{
			return ContainerModel.Take((int)id);
		}

		public bool CanTryAddItem => true;

		/// <summary>
		/// Returns the cell that was picked from or swapped into, and null when a quest item is
		/// held, when a processor consumes the click or when the held item is placed.
		/// </summary>
		private GridCell ProcessClick()
		{
			if (Selected.Item is { QuestItem: true })
				return null;

			GridCell selected = null;
			if (ContainerModel.TargetIsSingle())
			{
				selected = MouseLocationInGrid();
				// For a same-prototype stack, Selected.Item becomes whatever Add returns instead
				// of the two items being swapped.
				if (selected.Item is StackableItem item && Selected.Item is StackableItem dragging && item.PrototypeId == Selected.Item.PrototypeId)
					Selected.Item = item.Add(dragging);
				else
					SwapSelectedItem(selected.Item);
				_inventory.PlayItemTakePutSound(Selected.Item);
			}
			else if (Selected.Item != null )
			{
				if (TryPlaceSelectedItem())
					_inventory.Sounds.SoundUI.Play(Sound.GeneralSoundClip.PutItem);
			}
			else
			{
				// With an empty hand, the item under the pointer is the candidate; null means the
				// click landed on empty space.
				var target = MouseTargetItem();
				if (target != null && Selected.Item == null)
				{
					Selected.TargetingItem = null;
					if (ProcessClickOnItem(target))
					{
						_inventory.PlayItemTakePutSound(Selected.Item);
						return null;
					}

					Selected.Item = target;
					// Fills selected with the cell the item occupied, which ProcessRightClick
					// later uses as the preferred spot for any residue.
					RemoveItem(target, out selected, false);
					_inventory.PlayItemTakePutSound(Selected.Item);
				}
			}

			return selected;
		}

		private bool ProcessClickOnItem(Item item)
		{
			return _clickProcessors.Any(processor => processor.Process(item, this));
		}

		/// <summary>
		/// Uses LINQ First, so it throws if no occupied, suspect cell exists.
		/// </summary>
		private GridCell MouseLocationInGrid() => Grid.First(x => !x.Cell.IsFree && x.Cell.IsSuspect).Cell;

		private Item MouseTargetItem()
		{
			var containerMousePos = RectTransform.MousePos();
			// The pointer is converted to container-local coordinates before the item rectangles
			// are tested, and null is returned when none contains it.
			return ContainerModel.Items.FirstOrDefault(x => x.ContainerPlacement.Position.Contains(containerMousePos, true));
		}

		/// <summary>
		/// Works only with an empty hand; the item picked up is taken out of the hand before its
		/// action runs.
		/// </summary>
		private void ProcessRightClick()
		{
			if (Selected.Item != null)
				return;

			var selected = ProcessClick();

			if (Selected.Item == null)
				return;

			Item item = Selected.Item;
			Selected.Item = null;

			Item residue = item.PerformAction();
			Tooltips.Hide();

			if (residue == null)
				return;

			// Quest residue cannot go back into this grid cell, so it is routed through the
			// inventory's priority order.
			if (residue.QuestItem)
			{
				_inventory.AddItemWithResidueDrop(residue);
				return;
			}

			if(!TryPlaceItem(residue, selected))
				_inventory.AddItemWithResidueDrop(residue);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Clicks are ignored while the player is dead or stunned.
			if (Player.IsDead || Player.State.IsStunned)
				return;

			if (eventData.button == PointerEventData.InputButton.Left)
				ProcessClick();

			if (eventData.button == PointerEventData.InputButton.Right)
				ProcessRightClick();
		}

		public void AddClickProcessor(IInventoryClickProcessor processor)
		{
			if (_clickProcessors.Contains(processor) == false)
				_clickProcessors.Add(processor);
		}

		public void RemoveClickProcessor(IInventoryClickProcessor processor)
		{
			_clickProcessors.Remove(processor);
		}
	}
}
