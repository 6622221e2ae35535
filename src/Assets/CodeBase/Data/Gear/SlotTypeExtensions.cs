using System;

namespace Assets.CodeBase.Data.Gear
{
    public static class SlotTypeExtensions
    {
        /// <summary>
        /// Cape is the only slot type that returns false. Any enum value not listed throws, so new
        /// slot types must be added here.
        /// </summary>
        public static bool EmptyAllowed(this GearSlotTypeId typeId)
        {
            switch (typeId)
            {
                case GearSlotTypeId.Weapon:
                case GearSlotTypeId.Helm:
                case GearSlotTypeId.Armor:
                case GearSlotTypeId.Gauntlets:
                case GearSlotTypeId.Belt:
                case GearSlotTypeId.Boots:
                case GearSlotTypeId.Amulet:
                case GearSlotTypeId.LeftRing:
                case GearSlotTypeId.RightRing:
                case GearSlotTypeId.LeftGem:
                case GearSlotTypeId.RightGem:
                case GearSlotTypeId.Shield:
                    return true;
                
                case GearSlotTypeId.Cape:
                    return false;
                
                default:
                    throw new ArgumentOutOfRangeException(nameof(typeId), typeId, null);
            }
        }
    }
}
