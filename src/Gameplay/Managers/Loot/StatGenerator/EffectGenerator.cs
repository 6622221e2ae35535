/*
 * Adds a data-configured effect, rather than a StatsMain entry, to an item's effect list. The
 * public fields are set from outside and drive every override: cost, value range, per-rarity
 * chances, which item kinds qualify, and how the rolled number is converted. AddValue scales the
 * roll, optionally negates it, and then merges it into an existing effect of the same EffectTypeId
 * or appends a new one. ItemHasStat uses the same lookup, so one item holds at most one
 * description per effect type that this class adds.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.EffectProcessing;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.Mechanics.Items;
using Data.Stats;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
  public class EffectGenerator : RangedStatGenerator
  {
    /// <summary>
    /// These are bit flags for ItemTypeMask and can be combined, for example GearMask | RingMask =
    /// 9 allows armor and rings.
    /// </summary>
    public const int GearMask = 1;
    public const int OffhandMask = 2; // щиты
    public const int WeaponMask = 4; // оружие
    public const int RingMask = 8; // кольца
    public const int AllMask = 16;
    
    public EffectTypeId EffectTypeId;
    /// <summary>
    /// With zero entries the effect never rolls. With one entry, that chance applies to every set
    /// type. Otherwise the array is indexed by 2 minus the set type's integer value.
    /// </summary>
    public StatGeneratedChance[] Chances;
    public float ValueCost;

    public float ValueMin;
    public float RarityStep;
    public float ValueMaxForCommon;
    public int MinItemLevel;

    /// <summary>
    /// The default is AllMask, so an unconfigured generator accepts every item.
    /// </summary>
    public int ItemTypeMask = AllMask;
    public bool isNegative;

    public bool isPercent = true;

    protected override float WeightPrice()                    => ValueCost;
    protected override float MinValue()                       => ValueMin;

    public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
    {
      switch (Chances.Length)
      {
        case 0:
          return StatGeneratedChance.None;
        case 1:
          return Chances[0];
        default:
          // The index runs in reverse: with three entries, a set type whose value is 0 reads
          // Chances[2], and one whose value is 2 reads Chances[0].
          return Chances[2 - (int) type];
      }
    }

    /// <summary>
    /// The mask is the whole test, because the base class check is not called. AllMask accepts any
    /// item before the per-kind bits are looked at.
    /// </summary>
    public override bool IsSuitableFor(Item item)
    {
      if ((ItemTypeMask & AllMask) > 0)
        return true;

      if ((ItemTypeMask & GearMask) > 0 && item.IsArmor())
        return true;

      if ((ItemTypeMask & RingMask) > 0 && item.IsRing())
        return true;

      if ((ItemTypeMask & OffhandMask) > 0 && item.IsShield())
        return true;

      if ((ItemTypeMask & WeaponMask) > 0 && item.IsWeapon())
        return true;
      
      return false;
    }

    protected override float MaxValue(Item item)
    {
      var levelBonus = ((int) item.ItemRarity - 1);
      // The cap is the common cap plus one RarityStep per rarity step. With ValueMaxForCommon 10,
      // RarityStep 5 and a rarity value of 3, the cap is 20.
      return ValueMaxForCommon +RarityStep * levelBonus;
    }
    /// <summary>
    /// Percent values are divided by 100 before negation, so a roll of 5 with both flags set
    /// becomes -0.05.
    /// </summary>
    protected override void AddValue(Item item, float roundToPercent)
    {
      if(isPercent)
        roundToPercent /= 100.0f;

      if (isNegative)
        roundToPercent = -roundToPercent;

      EffectDescription description = ExistedEffect(item);
      
      // An effect that is not yet present is created from its id with the rolled value. A repeat
      // roll adds to the stored value instead of creating a duplicate.
      if (description == null)
      {
        description = EffectDescription.FromId(EffectTypeId);
        description.Effect.Value = roundToPercent;
        EffectStorage(item).Add(description);
      }
      else
        description.Effect.Value += roundToPercent;
    }

    public override bool ItemHasStat(Item item) => ExistedEffect(item) != null;

    /// <summary>
    /// The effect list is created on the item the first time it is needed, so lookups never see
    /// null.
    /// </summary>
    private List<EffectDescription> EffectStorage(Item item)   => item.Effects ??= new List<EffectDescription>();
    private EffectDescription ExistedEffect(Item item)         => EffectStorage(item).FirstOrDefault(e => e.Effect.EffectTypeId == EffectTypeId);
    
    /// <summary>
    /// No StatsMain entry is written by this generator, so it reports the enum's default value.
    /// </summary>
    public override StatsMain GetStat() => default;
    public override string ToString() => base.ToString() + EffectTypeId;

    protected override int MinItemLevelRequired() => MinItemLevel;
  }
}
