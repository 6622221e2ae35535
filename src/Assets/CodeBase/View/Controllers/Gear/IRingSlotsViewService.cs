/*
 * Looks up both the ring gear slot and its quick-bar skill cell by the same GearSlotTypeId.
 */
using Assets.CodeBase.Data.Gear;
using View.UI.QuickBar;

namespace Assets.CodeBase.View.Controllers.Gear
{
    public interface IRingSlotsViewService
    {
        GearSlot RingSlotByTypeId(GearSlotTypeId id);
        QuickBarSkillCell QuickCellByTypeId(GearSlotTypeId id);
    }
}
