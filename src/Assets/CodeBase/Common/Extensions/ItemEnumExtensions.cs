/*
 * Maps gear slot ids to item types, tells ring slots and elemental damage stats apart, and offers
 * generic struct comparison and enum value listing.
 */
using System.Linq;
using Assets.CodeBase.Data.Gear;
using Mechanics;

namespace Assets.CodeBase.Common.Extensions
{
    public static class ItemEnumExtensions
    {
        /// <summary>
        /// All four ring slots share ItemType.Ring; any slot not listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static ItemType ToItemType(this GearSlotTypeId slotTypeId)
        {
            switch (slotTypeId)
            {
                case GearSlotTypeId.Head: return ItemType.Helmet;
                case GearSlotTypeId.Weapon: return ItemType.Weapon;
                case GearSlotTypeId.Offhand: return ItemType.Offhand;
                case GearSlotTypeId.Body: return ItemType.Body;
                case GearSlotTypeId.Gloves: return ItemType.Gloves;
                case GearSlotTypeId.Belt: return ItemType.Belt;
                case GearSlotTypeId.Boots: return ItemType.Boots;
                case GearSlotTypeId.Ring1:
                case GearSlotTypeId.Ring2:
                case GearSlotTypeId.Ring3:
                case GearSlotTypeId.Ring4: return ItemType.Ring;
                case GearSlotTypeId.Amulet: return ItemType.Amulet;
                case GearSlotTypeId.Cape: return ItemType.Cape;
            }

            throw new System.ArgumentOutOfRangeException(nameof(slotTypeId));
        }
        
        public static bool IsRing(this GearSlotTypeId slotTypeId)
        {
            switch (slotTypeId)
            {
                case GearSlotTypeId.Ring1:
                case GearSlotTypeId.Ring2:
                case GearSlotTypeId.Ring3:
                case GearSlotTypeId.Ring4: return true;
            }

            return false;
        }

        /// <summary>
        /// Only the ice, fire and radiance damage increases count as elemental.
        /// </summary>
        public static bool IsElementalDamageInc(this StatsMain stat)
        {
            return stat == StatsMain.IceDmgInc
                   || stat == StatsMain.FireDmgInc
                   || stat == StatsMain.RadianceDmgInc;
        }

        /// <summary>
        /// Uses the default comparer because == is not available on a generic struct parameter.
        /// </summary>
        public static bool Is<T>(this T value, T toCheck) where T : struct =>
            System.Collections.Generic.EqualityComparer<T>.Default.Equals(value, toCheck);
        
        /// <summary>
        /// Not an extension method, so call it as ItemEnumExtensions.Values&lt;T&gt;(); values come
        /// back ordered by underlying value, and a non-enum T throws.
        /// </summary>
        public static System.Collections.Generic.List<T> Values<T>() =>
            System.Enum.GetValues(typeof(T)).Cast<T>().ToList();
    }
}
