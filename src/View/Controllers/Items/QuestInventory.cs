/*
 * Keeps quest items in a scrolling list that edits the progress data's QuestItems list directly.
 * Each row is a QuestItemEntry ordered by prototype id. The list accepts only prototypes that the
 * item repository flags as quest items; adding merges stackables into partial stacks and splits
 * overflow into extra stacks. Clicks on rows or on the panel exchange items with the shared
 * Selected.Item hand, and a right click uses an item at once.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Services.Progress;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Core.Selection;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;
using Assets.CodeBase.View.ItemContainers;
using Data.Services;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace View.Controllers.Items
{
	public class QuestInventory : MonoBehaviour, IInitializable, IPointerClickHandler, ISubInventory
	{
		public QuestItemEntry EntryPrefab;
		public Transform EntriesContainer;
		
		private readonly List<QuestItemEntry> _entries = new List<QuestItemEntry>();
		
		private IProgressService _progress;
		private Inventory _inventory;

		/// <summary>
		/// Edits here change the progress object itself and are not made on a copy.
		/// </summary>
		private List<Item> Items => _progress.Progress.InventoryData.QuestItems;

		[Inject]
		private void Construct(IProgressService progress, Inventory inventory)
		{
			_inventory = inventory;
			_progress = progress;
		}

		public void Initialize()
		{
			foreach (Item item in _progress.Progress.InventoryData.QuestItems)
				AddItemEntry(item);

			this.DeactivateGameObject();
		}
		
		public bool Matches(ItemPrototypeId id)
		{
			return IsQuestItem(id);
		}

		/// <summary>
		/// Always accepts the item and reports no residue.
		/// </summary>
		public bool TryAddItem(Item item, out Item residue)
		{
			AddItem(item);
			residue = null;
			return true;
		}

		public void AddItem(Item item)
		{
			if (item is StackableItem stackItem)
			{
				// The first non-full stack of the same prototype absorbs what it can, and
				// stackItem becomes what Add returns, with null meaning all of it fit.
				StackableItem targetStack =
					Items.Where(i => i.PrototypeId == stackItem.PrototypeId)
						.Cast<StackableItem>()
						.FirstOrDefault(st => st.IsFull == false);

				if (targetStack != null)
					stackItem = targetStack.Add(stackItem);

				if (stackItem == null)
					return;

				// An overflowing stack is cut into a new stack of Max units, and the remainder
				// goes through AddItem again, so each pass stores one full stack until the rest
				// fits.
				if (stackItem.Quantity > stackItem.Max)
				{
					StackableItem part = stackItem.Take(stackItem.Max);
					Items.Add(part);
					AddItemEntry(part);
					AddItem(stackItem);
					return;
				}
			}
			
			Items.Add(item);
			AddItemEntry(item);
		}

		/// <summary>
		/// Returns true even when the item was not in the list; a row is destroyed only if one
		/// shows this item.
		/// </summary>
		public bool RemoveItem(Item item)
		{
			Items.Remove(item);

			QuestItemEntry entry = _entries.FirstOrDefault(e => e.Item == item);
			
			if (entry != null)
			{
				_entries.Remove(entry);
				Destroy(entry.gameObject);
			}
			
			return true;
		}

		public Item RemoveItem(ItemPrototypeId id)
		{
			Item item = Items.FirstOrDefault(i => i.PrototypeId == (int)id);

			if (item == null)
				return null;
			
			RemoveItem(item);
			return item;
		}

		/// <summary>
		/// Takes one unit from the last stack of that prototype, then drops stacks left empty; it
		/// returns null for missing or non-stackable items.
		/// </summary>
		public Item TakeItem(ItemPrototypeId id)
		{
			StackableItem matchStack = Items.LastOrDefault(i => i.PrototypeId == (int)id) as StackableItem;
			if (matchStack == null)
				return null;

			StackableItem takenStack = matchStack.Take(1);
			ClearEmptyStacks();
			return takenStack;
		}

		public bool Contains(ItemPrototypeId id)
		{
			return Items.Any(item => item.PrototypeId == (int)id);
		}

		public bool CanTryAddItem => true;

		/// <summary>
		/// A held non-quest item blocks the click. A held quest item is put away whatever row was
		/// clicked, so the put-down sound plays. An empty hand picks up the row's item.
		/// </summary>
		public void OnItemClick(QuestItemEntry entry, bool rightButton)
		{
			if (Selected.Item != null)
			{
				if (Selected.Item.QuestItem == false)
					return; 
				
				PutSelectedItem();
				_inventory.PlayItemTakePutSound(Selected.Item);
				return;
			}

			Selected.Item = entry.Item;
			RemoveItem(entry.Item);
			_inventory.PlayItemTakePutSound(Selected.Item);

			if (rightButton == false)
				return;

			Item item = Selected.Item;
			Selected.Item = null;

			// Residue from the action is routed through the whole inventory because it may not be
			// a quest item.
			Item residue = item.PerformAction();
			Tooltips.Hide();
			
			if(residue != null)
				_inventory.AddItemWithResidueDrop(residue);
		}

		/// <summary>
		/// A click on the panel background stores a held quest item and ignores anything else.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (Selected.Item == null)
				return;
			
			if (Selected.Item.QuestItem == false)
				return;
			
			PutSelectedItem();
		}

		private void AddItemEntry(Item item)
		{
			QuestItemEntry entry = Instantiate(EntryPrefab, EntriesContainer);
			entry.Initialize(this);
			entry.Set(item);
			_entries.Add(entry);
			
			// OrderBy is stable, so rows with the same prototype keep their insertion order.
			List<QuestItemEntry> ordered = _entries.OrderBy(x => x.Item.PrototypeId).ToList();
			
			for (int index = 0; index < ordered.Count; index++)
				ordered[index].RectTransform.SetSiblingIndex(index);
		}

		private void ClearEmptyStacks()
		{
			// The loop runs backwards so removing an entry does not shift the indices still to be
			// visited.
			for (int i = Items.Count - 1; i >= 0; i--)
			{
				Item item = Items[i];
				if (item is StackableItem { Quantity: <= 0 })
					RemoveItem(item);
			}
		}

		private void PutSelectedItem()
		{
			AddItem(Selected.Item);
			Selected.Item = null;
		}

		private static bool IsQuestItem(ItemPrototypeId id)
		{
			// Unknown prototypes count as non-quest items.
			Item item = Repo.Items.GetOriginalPrototype((int)id);
			return item != null && item.QuestItem;
		}
	}
}
