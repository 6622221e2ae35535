/*
 * Defines weapon items: damage and speed read from the Stats dictionary, a stamina cost with a
 * tripled heavy variant, and three asset references (move set, custom cursor and hit effects).
 * Each asset reference is filled lazily from the weapon's prototype when it is null and the item
 * repository exists; a missing or non-weapon prototype leaves it null, so the next access tries
 * again. During play, OnBeforeSerialize clears all three, and they are reloaded from the prototype
 * afterwards. Using a weapon tries to equip it, and the tooltip extends the base one with damage,
 * stamina cost and level requirement.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Gear;
using CodeBase.View.Core.Tooltip;
using CodeBase.Gameplay.WeaponMoveSets;
using CodeBase.View.UI.Cursor;
using Mechanics;
using StaticData.Data;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
  public class Weapon : Item
  {
    public WeaponType WeaponType;
    
    [SerializeField] private MoveSetConfig _moveSetConfig;
    [SerializeField] private CursorGraphicsConfig _customCursor;
    [SerializeField] private WeaponHitFxData _weaponHitFxData;
    
    public MoveSetConfig MoveSetConfig
    {
      get
      {
        // When Repo.Items is null, the lookup is skipped and the current value, possibly null, is
        // returned.
        if (_moveSetConfig == null && Repo.Items != null)
        {
          PullFromPrototype(SetMoveSetConfigFromPrototype);
        }
        return _moveSetConfig;
      }
      set => _moveSetConfig = value;
    }

    public CursorGraphicsConfig CustomCursor
    {
      get
      {
        if (_customCursor == null && Repo.Items != null)
        {
          PullFromPrototype(SetCustomCursorFromPrototype);
        }
        return _customCursor;
      }
      set => _customCursor = value;
    }

    public WeaponHitFxData WeaponHitFxData
    {
      get
      {
        if (_weaponHitFxData == null && Repo.Items != null)
        {
          PullFromPrototype(SetHitFxFromPrototype);
        }
        return _weaponHitFxData;
      }
      set => _weaponHitFxData = value;
    }
    
    public float StaminaCost;
    /// <summary>
    /// Heavy attacks cost three times the base; for example, a StaminaCost of 10 gives 30.
    /// </summary>
    public float HeavyStaminaCost => StaminaCost * 3;
    
    /// <summary>
    /// These indexers need the key to be present, which the Item constructor ensures for every
    /// StatsMain value on a newly constructed item.
    /// </summary>
    public float MinDmg => Stats[StatsMain.MinDamage];
    public float MaxDmg => Stats[StatsMain.MaxDamage];
    public float WeaponSpeed => Stats[StatsMain.AttackSpeed];
    public override ItemType ItemType => ItemType.Weapon;

    public override Item PerformAction() => Assets.CodeBase.Common.Game.Gear.TryEquip(this);

    public override TooltipModel TooltipModel(bool isEquipped, GearSlotTypeId? gearSlotTypeId, bool isComparable)
    {
      var model = base.TooltipModel(isEquipped, gearSlotTypeId, isComparable);
      model.AddDamage(MinDmg, MaxDmg);
      model.AddStaminaCost(StaminaCost);
      model.AddLevelRequirement(RequiredLevel);
      model.AddAscensionLevel(Ascension.Level);
      model.AddSellPrice(Price);
      return model;
    }

    public override void OnBeforeSerialize()
    {
      base.OnBeforeSerialize();

      // Clearing the references during play keeps them out of the serialized data, and the getters
      // pull them back from the prototype on the next access.
      if (Application.isPlaying)
      {
        WeaponHitFxData = null;
      }

      if (Application.isPlaying)
      {
        MoveSetConfig = null;
      }

      if (Application.isPlaying)
      {
        _customCursor = null;
      }
    }

    public override void OnAfterDeserialize()
    {
      base.OnAfterDeserialize();
    }

    private void SetHitFxFromPrototype(Item item)
    {
      // Only a Weapon prototype supplies the value; a null prototype or another item type leaves
      // the field unchanged.
      if (item is Weapon weapon)
      {
        _weaponHitFxData = weapon._weaponHitFxData;
      }
    }
    
    private void SetMoveSetConfigFromPrototype(Item item)
    {
      if (item is Weapon weapon)
      {
        _moveSetConfig = weapon._moveSetConfig;
      }
    }

    private void SetCustomCursorFromPrototype(Item item)
    {
      if (item is Weapon weapon)
      {
        _customCursor = weapon._customCursor;
      }
    }
  }
}
