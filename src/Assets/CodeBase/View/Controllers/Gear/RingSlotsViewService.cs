/*
 * On Zenject initialization, this service caches, for each of the four ring slot ids, the GearSlot
 * bound to the matching gear slot controller and the quick bar skill cell with the same id. It
 * then serves dictionary lookups by id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.View.UI.QuickBar;
using View.UI.QuickBar;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Gear
{
    public class RingSlotsViewService : IRingSlotsViewService, IInitializable
    {
        private readonly Dictionary<GearSlotTypeId, GearSlot> _ringSlots = new Dictionary<GearSlotTypeId, GearSlot>();
        private readonly Dictionary<GearSlotTypeId, QuickBarSkillCell> _ringQuickCells = new Dictionary<GearSlotTypeId, QuickBarSkillCell>();
        /// <summary>
        /// Only these four ids are cached; any other id passed to the lookups throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly List<GearSlotTypeId> _ringSlotIds = new List<GearSlotTypeId>()
        {
            GearSlotTypeId.Ring1,
            GearSlotTypeId.Ring2,
            GearSlotTypeId.Ring3,
            GearSlotTypeId.Ring4
        };
            
        private readonly GearController _gear;
        private readonly QuickBarController _quickBar;

        public RingSlotsViewService(GearController gear, QuickBarController quickBar)
        {
            _gear = gear;
            _quickBar = quickBar;
        }

        public void Initialize()
        {
            foreach (GearSlotTypeId slotTypeId in _ringSlotIds)
            {
                AddRingSlot(slotTypeId);
                AddRingQuickCell(slotTypeId);
            }
        }

        private void AddRingQuickCell(GearSlotTypeId slotTypeId)
        {
            _ringQuickCells.Add(slotTypeId, GetQuickBarSkillCell(slotTypeId));
        }

        private void AddRingSlot(GearSlotTypeId slotTypeId)
        {
            _ringSlots.Add(slotTypeId, GetGearSlot(slotTypeId));
        }

        private QuickBarSkillCell GetQuickBarSkillCell(GearSlotTypeId slotTypeId)
        {
            // First throws InvalidOperationException when no cell has this id, which aborts
            // Initialize.
            return _quickBar.SkillCells.First(x=>x.Id == slotTypeId);
        }

        private GearSlot GetGearSlot(GearSlotTypeId slotTypeId)
        {
            // The Slot reference is captured once here, so a later reassignment of the
            // controller's Slot is not seen by RingSlotByTypeId.
            return _gear.SlotControllers
                .First(x=>x.SlotTypeId == slotTypeId)
                .Slot;
        }

        /// <summary>
        /// Throws KeyNotFoundException if called before Initialize.
        /// </summary>
        public GearSlot RingSlotByTypeId(GearSlotTypeId id) => 
            _ringSlots[id];

        public QuickBarSkillCell QuickCellByTypeId(GearSlotTypeId id) => 
            _ringQuickCells[id];
    }
}
