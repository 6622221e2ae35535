/*
 * A serializable equipment slot pairing a slot type with the item it holds; a null item means the
 * slot is free.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Data.Gear
{
    [Serializable]
    public class GearSlot
    {
        public GearSlotTypeId TypeId;

        public Item Item;

        public ItemType SlotType => TypeId.ToItemType();
        public bool IsFree => Item == null;
    }
}
