/*
 * Defines an offhand item with a stamina cost, shield radius, parry and block effects, and a
 * holding skill. Its action equips it through Game.Gear, and its tooltip adds armor, level
 * requirement, sell price and stamina cost. The holding skill is copied lazily from the item's
 * prototype while unset and cleared before serialization during play.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using CodeBase.View.Core.Tooltip;
using Gameplay.EffectProcessing;
using Mechanics;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.CodeBase.Gameplay.Mechanics.Items.Offhands {
  public class Offhand : Item {
    public float StaminaCost = 20;
    public float ShieldRadiusPx;
    public List<EffectDescription> EffectsOnParry = new();
    public List<EffectDescription> EffectsOnBlock = new();

    /// <summary>
    /// FormerlySerializedAs keeps data saved under the old HoldingSkill name loading into this
    /// field.
    /// </summary>
    [SerializeField, FormerlySerializedAs(nameof(HoldingSkill))]
    private HoldingSkill _holdingSkill;
    
    public override ItemType ItemType => ItemType.Offhand;
    
    public HoldingSkill HoldingSkill {
      get {
        if (_holdingSkill == null) {
          // If the prototype is not an Offhand, the cast yields null and the field stays null, so
          // the pull runs again on the next read.
          PullFromPrototype(item => _holdingSkill = (item as Offhand)?._holdingSkill);
        }

        return _holdingSkill;
      }

      set => _holdingSkill = value;
    }
    
    public override Item PerformAction() => Game.Gear.TryEquip(this);
    
    public override void OnBeforeSerialize() {
      base.OnBeforeSerialize();

      if (Application.isPlaying) {
        // Cleared only in play mode, so the value pulled from the prototype is not written out;
        // the getter pulls it again when next read.
        _holdingSkill = null;
      }
    }
    
    public override TooltipModel TooltipModel(bool isEquipped, GearSlotTypeId? gearSlotTypeId, bool isComparable) {
      TooltipModel toolTip = base.TooltipModel(isEquipped, gearSlotTypeId, isComparable);
      
      toolTip.AddArmor(Stats[StatsMain.Armor]);
      toolTip.AddLevelRequirement(RequiredLevel);
      toolTip.AddSellPrice(Price);
      toolTip.AddStaminaCost(StaminaCost);
      
      return toolTip;
    }
  }
}
