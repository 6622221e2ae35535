/*
 * Decides per gear slot type whether the slot may be left empty.
 */
using System;

namespace Assets.CodeBase.Data.Gear
{
    public static class SlotTypeExtensions
    {
        public static bool EmptyAllowed(this GearSlotTypeId typeId)
        {
            switch (typeId)
            {
                case GearSlotTypeId.Weapon:
                case GearSlotTypeId.Head:
                case GearSlotTypeId.Body:
                case GearSlotTypeId.Gloves:
                case GearSlotTypeId.Belt:
                case GearSlotTypeId.Boots:
                case GearSlotTypeId.Amulet:
                case GearSlotTypeId.Ring1:
                case GearSlotTypeId.Ring2:
                case GearSlotTypeId.Ring3:
                case GearSlotTypeId.Ring4:
                case GearSlotTypeId.Offhand:
                    return true;
                
                // Cape is the only slot listed as not allowed to be empty.
                case GearSlotTypeId.Cape:
                    return false;
                
                // Any enum value not listed above, for example one added later, throws instead of
                // getting a default answer.
                default:
                    throw new ArgumentOutOfRangeException(nameof(typeId), typeId, null);
            }
        }
    }
}
