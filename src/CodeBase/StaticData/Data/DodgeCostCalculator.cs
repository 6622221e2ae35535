/*
 * Computes the cost of a dodge from the gear worn: a base cost of 4 plus, for each of six item
 * slots, an amount set by the slot and the item's armor set type. Empty slots add nothing.
 */
namespace CodeBase.StaticData.Data
{
	using CodeBase.Gameplay.Mechanics.Items;
	using Assets.CodeBase.View.Controllers.Gear;
	using System.Collections.Generic;
	using Assets.CodeBase.Gameplay.Mechanics.Items;
	using global::Mechanics;

	public class DodgeCostCalculator
	{
		private const float BaseCost = 4;

		private readonly Dictionary<ItemType, DodgeCostByItemType> _data;

		public DodgeCostCalculator()
		{
			// Each entry gives the heavy, medium and light cost for one slot; slots not listed
			// here never add to the cost.
			_data = new()
			{
				{ ItemType.Weapon, new DodgeCostByItemType(2.4f, 1.2f, 0.6f) },
				{ ItemType.Offhand, new DodgeCostByItemType(2.4f, 1.2f, 0.6f) },
				{ ItemType.Body, new DodgeCostByItemType(3, 1.5f, 0.7f) },
				{ ItemType.Helmet, new DodgeCostByItemType(1.6f, 0.8f, 0.4f) },
				{ ItemType.Boots, new DodgeCostByItemType(1.6f, 0.8f, 0.4f) },
				{ ItemType.Gloves, new DodgeCostByItemType(1, 0.5f, 0.3f) },
			};
		}

		public float Calculate(GearController gear)
		{
			// Example: a heavy weapon (2.4) and a light body armor (0.7) with the other slots
			// empty give 4 + 2.4 + 0.7 = 7.1.
			float result = BaseCost;
			foreach (KeyValuePair<ItemType, DodgeCostByItemType> pair in _data)
			{
				Item item = gear.GetItem(pair.Key);
				result += pair.Value.Cost(item);
			}

			return result;
		}

		private class DodgeCostByItemType
		{
			private readonly float _heavy;
			private readonly float _medium;
			private readonly float _light;

			public DodgeCostByItemType(float heavy, float medium, float light)
			{
				_heavy = heavy;
				_medium = medium;
				_light = light;
			}

			public float Cost(Item item)
			{
				if (item == null)
					return 0;

				// Any armor set type other than Heavy or Light, including ones added later, costs
				// the medium amount.
				return item.ArmorSetType switch
				{
					ArmorSetType.Heavy => _heavy,
					ArmorSetType.Light => _light,
					_ => _medium
				};
			}
		}
	}
}
