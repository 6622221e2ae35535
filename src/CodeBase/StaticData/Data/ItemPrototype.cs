/*
 * Editor asset wrapping one Item, exposing its prototype id as an ItemPrototypeId and its
 * inventory image for the inspector.
 */
namespace CodeBase.StaticData.Data
{
	using Assets.CodeBase.Gameplay.Mechanics.Items;
	using Assets.CodeBase.StaticData.EntityIds;
	using CodeBase.StaticData.EditorBeatifications;
	using Sirenix.OdinInspector;
	using UnityEngine;

	[CreateAssetMenu(menuName = "Greedventory/Item Prototype")]
	public class ItemPrototype : SerializedScriptableObject, IDesign
	{
		public Item Item;
		
		[ShowInInspector]
		public ItemPrototypeId PrototypeId
		{
			// Reads Unknown when no item is assigned; the setter needs Item to be set.
			get => Item != null ? (ItemPrototypeId) Item.PrototypeId : ItemPrototypeId.Unknown;
			set => Item.PrototypeId = (int) value;
		}

		[SpriteBox]
		[ShowInInspector]
		public Sprite Sprite => Item?.Graphics?.InventoryImage;
	}
}
