namespace Assets.CodeBase.Data.Gear
{
    /// <summary>
    /// One equipment slot per member; GearData.Init makes a slot for each.
    /// </summary>
    public enum GearSlotTypeId
    {
        Head,
        Weapon,
        Offhand,
        Body,
        Gloves,
        Belt,
        Boots,
        Ring1,
        Ring2,
        Ring3,
        Ring4,
        Amulet,
        Cape
    }
}
