/*
 * A skill that lasts while held: it keeps one effect entity aimed at the current target and
 * destroys it on release. Hold may be called repeatedly, and each call retargets the effect. Only
 * the call that starts a hold applies caster restrictions, raises BeginHold and sets IsActive.
 * Release does nothing unless a hold is active; otherwise it clears the owner's parry target,
 * destroys the effect, lifts the attack block and raises EndHold. Imprints come from Initialize or
 * SetImprints, and SetOwnerEntity must be called before Release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;
using UnityEngine.Serialization;
using View.Controllers.HoldingSkills;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  public class HoldingSkill : Spell
  {
    public float EffectValue;
    [FormerlySerializedAs("PoiseDrain")] public float StaminaDrain;
    public bool BlocksAttack;
    public List<EffectTypeId> Effects;
    public SpellMetadata Metadata;

    [HideInInspector] public Action<HoldingSkillState> StateChanged;

    private List<EffectImprint> _effectImprints;
    private GameEntity _entity;
    private EffectEntity _effectEntity;
    public Action OnLowStaminaSkillUsed;
    

    public override Sprite DisplayEffectIcon => Metadata?.EffectsMetadata?.Select(x => x.Icon).FirstOrDefault();
    public bool IsActive { get; set; }

    public void SetOwnerEntity(GameEntity entity) => _entity = entity;

    /// <summary>
    /// Replaces any imprints built from Effects in Initialize.
    /// </summary>
    public void SetImprints(params EffectImprint[] imprints) => _effectImprints = imprints.ToList();

    /// <summary>
    /// Does not call base.Initialize, so no spell entity is created and SpellEntity stays unset for
    /// this skill.
    /// </summary>
    public override void Initialize(IAffectable caster)
    {
      Caster = caster;

      if (Effects is not null)
        _effectImprints = Effects.Select(id => Repo.Effects.ImprintFor(id)).ToList();
    }

    public override void CleanUp()
    {
      _effectImprints.Clear();
    }

    public virtual void Hold(IAffectable target)
    {
      // Runs before the IsActive check so that every repeated Hold call updates the effect's
      // target.
      ActivateHoldEffects(target);
    
      if (IsActive)
        return;
      
      ApplyCasterRestrictions();
      StateChanged?.Invoke(HoldingSkillState.BeginHold);

      IsActive = true;
    }

    private void ApplyCasterRestrictions()
    {
      if (BlocksAttack)
        Caster.State.AddAttackBlocked();
    }

    public virtual void Release()
    {
      if (!IsActive)
        return;
      
      // _entity comes from SetOwnerEntity.
      if(_entity.hasParryTarget)
        _entity.RemoveParryTarget();
      
      IsActive = false;
      
      DeactivateHoldEffects();

      if (BlocksAttack)
        Caster.State.RemoveAttackBlocked();

      StateChanged?.Invoke(HoldingSkillState.EndHold);
    }

    private void ActivateHoldEffects(IAffectable target)
    {
      // Only one effect entity is kept. The first imprint creates it while _effectEntity is null,
      // and later imprints in the loop only retarget that same entity.
      foreach (var effectPrototype in _effectImprints)
      {
        if (_effectEntity is null)
          SetupEffectEntity(target, effectPrototype);

        else if (target is not null)
          _effectEntity.ReplaceTarget(target);

        else if (_effectEntity.hasTarget)
          _effectEntity.RemoveTarget();
      }
    }

    private void SetupEffectEntity(IAffectable target, EffectImprint imprint)
    {
      // The effect value and stamina drain coefficient are copied from the skill's fields when the
      // entity is created. Later changes to them do not reach an effect that already exists.
      _effectEntity = CreateEffectEntity
        .AsEffect(imprint, Caster, target, false)
        .ReplaceEffectValue(EffectValue)
        .ReplaceStaminaDrainCoeff(StaminaDrain);
    }

    private void DeactivateHoldEffects()
    {
      // Null-conditional, so it is harmless when no effect was ever created.
      _effectEntity?.Destroy();
      _effectEntity = null;
    }
  }
}
