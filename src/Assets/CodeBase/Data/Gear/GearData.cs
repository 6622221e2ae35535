/*
 * Holds one gear slot per GearSlotTypeId value, plus a lookup by type that is excluded from
 * serialization and rebuilt by calling Cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;

namespace Assets.CodeBase.Data.Gear
{
    public class GearData
    {
        public List<GearSlot> Slots;

        [NonSerialized]
        public Dictionary<GearSlotTypeId, GearSlot> SlotsByType;

        public GearData()
        {
            Slots = new List<GearSlot>();
        }

        /// <summary>
        /// Adds one slot per enum value, so it should run once on a fresh object; a second call
        /// would duplicate types and make Cache throw on the repeated key.
        /// </summary>
        public void Init()
        {
            foreach (GearSlotTypeId slotTypeId in (GearSlotTypeId[]) Enum.GetValues(typeof(GearSlotTypeId)))
            {
                var slot = new GearSlot
                {
                    TypeId = slotTypeId
                };
                Slots.Add(slot);
            }
        }

        public void Cache() =>
            SlotsByType = Slots.ToDictionary(x => x.TypeId, s => s);
    }
}
