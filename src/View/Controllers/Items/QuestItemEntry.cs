/*
 * Displays one quest item row with its localized name and cached icon, and forwards clicks to the
 * owning QuestInventory along with whether the right button was used; Initialize must run before
 * the first click.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.ItemContainers;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace View.Controllers.Items
{
	public class QuestItemEntry : MonoBehaviour, IPointerClickHandler
	{
		public RectTransform ImageContainer;
		public TextMeshProUGUI Name;
		public Localize Localize;

		public Item Item { get; private set; }
		public RectTransform RectTransform { get; private set; }
		
		private ItemGameObject _itemGameObject;
		private QuestInventory _questInventory;

		public void Initialize(QuestInventory questInventory)
		{
			_questInventory = questInventory;
		}

		public void Set(Item item)
		{
			Item = item;
			Name.text = item.Name;
			Localize.Term = item.NameLocalized.mTerm;
			RectTransform = (RectTransform) transform;
			// Row height is the item's container height, at least 2, times 40, so a height of 1
			// gives 80 and a height of 3 gives 120.
			RectTransform.sizeDelta = RectTransform.sizeDelta.Y(Mathf.Max(item.ContainerPlacement.Height, 2) * 40);
			
			_itemGameObject = ItemGameCache.Get(item);
			_itemGameObject.SetContainerPosition(ImageContainer);
			_itemGameObject.SetRaycastTarget(true);
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			_questInventory.OnItemClick(this, eventData.button == PointerEventData.InputButton.Right);
		}
	}
}
