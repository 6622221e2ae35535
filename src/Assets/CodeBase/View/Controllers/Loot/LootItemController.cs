/*
 * Shows one loot row, filled by either Set overload: an item row with icon, name coloured by
 * rarity and quantity, or a gold row with the gold icon and amount. A click calls the given
 * callback, and hovering an item row shows its tooltip. CleanUp undoes what Set added, so the same
 * row can be set again.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using View.Controllers.Items;

namespace Assets.CodeBase.View.Controllers.Loot
{
	public class LootItemController : ControllerBase
	{
		private const string GoldIconPath = "Gameplay/Items/Misc/gold";
		public Item Item { get; set; }
		public int Gold { get; set; }
		public Image imItem;
		public Image imFrame;
		public TextMeshProUGUI ItemNameText;
		public TextMeshProUGUI QuantityText;
		public Button btnItem;
		public ViewPointerWatcher PointerWatcher;
		public List<RarityWithColor> RarityWithColors;

		[Serializable]
		public class RarityWithColor
		{
			public ItemRarity ItemRarity;
			public Color Color;
		}

		public void Set(Item item, Action clickCallback)
		{
			Item = item;
			imItem.sprite = item.Graphics.InventoryImage;
			ItemNameText.text = item.Name;
			// Quantity shows only above 1: 1 gives an empty text, 5 gives "5".
			QuantityText.text = item.Quantity > 1 ? item.Quantity.ToString() : "";
			// Unlisted rarities fall back to the Common colour; First throws if RarityWithColors
			// has no Common entry.
			ItemNameText.color = (RarityWithColors.FirstOrDefault(x => x.ItemRarity == item.ItemRarity)
			                      ?? RarityWithColors.First(x => x.ItemRarity == ItemRarity.Common)).Color;
			btnItem.onClick.AddListener(() => { clickCallback(); });

			PointerWatcher.PointerOnEnter += OnPointerEnter;
			PointerWatcher.PointerOnExit += OnPointerExit;
		}

		public void Set(int gold, Action clickCallback)
		{
			Gold = gold;
			imItem.sprite = ResourceManager.Get<Sprite>(GoldIconPath);
			ItemNameText.text = gold.ToString();
			QuantityText.text = "";
			ItemNameText.color = RarityWithColors.First(x => x.ItemRarity == ItemRarity.Common).Color;
			btnItem.onClick.AddListener(() => { clickCallback(); });

			PointerWatcher.PointerOnEnter += OnPointerEnter;
			PointerWatcher.PointerOnExit += OnPointerExit;
		}

		private void OnPointerEnter(PointerEventData eventData)
		{
			if (Item != null)
				Tooltips.Show(Item, rectTransform: btnItem.GetComponent<RectTransform>());
		}

		private void OnPointerExit(PointerEventData eventData)
		{
			Tooltips.Hide();
		}

		protected override void OnDisabled()
		{
			base.OnDisabled();
			// Hides the tooltip when the row is disabled, for example when the window closes while
			// the pointer is over it.
			OnPointerExit(null);
		}

		public override void CleanUp()
		{
			// LootController reads Item and Gold after taking a row, so resetting both here stops
			// a taken row from being handled twice.
			Item = null;
			Gold = 0;
			btnItem.onClick.RemoveAllListeners();
			PointerWatcher.PointerOnEnter -= OnPointerEnter;
			PointerWatcher.PointerOnExit -= OnPointerExit;
		}
	}
}
