/*
 * Runs one directed attack against the hero. Initialize places the hurtbox at the impact point and
 * builds an attack entity in a winding-up state, retained by this controller. SetEffects and
 * SetGuaranteedEffects must be called before Initialize, because the entity receives only the
 * lists present at that moment. At the parry check frame the entity switches from winding up to
 * checking parry and the hurtbox is activated with the entity id. CleanUp releases the entity and
 * destroys it only if it never left winding up.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Mechanics;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class DirectedAttack : ControllerBase
  {
    private const string DefaultHitPath = "Visuals/Fx/Blood/defaultHitImpact";
    private const float DefaultParryCheckDuration = 0.1f;

    public float ParryCheckDuration = DefaultParryCheckDuration;
    public HitImpact Hurtbox;

    private GameEntity _owner;
    private HeroController _hero;
    private AttackEntity _attackEntity;
    private float _damage;
    private List<EffectDescription> _effects;
    private List<EffectDescription> _guaranteedEffects;
    private int _id;

    public IAffectable Owner => _owner.Affectable;
    public IAffectable Hero => _hero.Affectable;

    public void Initialize(GameEntity owner, float damage, HeroController hero, Vector3 impactPosition)
    {
      _owner = owner;
      _damage = damage;
      _hero = hero;
      Hurtbox.SetWorldPosition(impactPosition);
      // Effect lists are attached only when non-empty, a parry check duration of zero or below
      // falls back to the default, and ripostable is copied only when the owner has it.
      _attackEntity = CreateAttackEntity.Empty()
        .WithNewId()
        .AddProducer(_owner.Affectable)
        .AddFrontOrder(_owner.FrontOrderable.Order)
        .AddParryCheckDuration(
          ParryCheckDuration > 0 ? ParryCheckDuration : DefaultParryCheckDuration)
        .AddWorldPosition(RandomPositionWithinHeroBody())
        .AddDamage(_damage)
        .Do(x => x.AddEffects(_effects), _effects.IsNullOrEmpty() == false)
        .Do(x => x.AddGuaranteedEffects(_guaranteedEffects), _guaranteedEffects.IsNullOrEmpty() == false)
        .AddElement(Element.Physical)
        .AddOrigin(DamageOrigin.FastStrike)
        .AddStrikeSpritesPath(DefaultHitPath)
        .Do(x => x.AddRipostable(_owner.Ripostable), _owner.hasRipostable)
        .With(x => x.isSimpleAttack = true)
        .With(x => x.isWindingUp = true);
      // Retaining keeps the entity alive for this controller until DisposeAttackEntity releases
      // it.
      _attackEntity.Retain(this);
    }

    public void SetEffects(List<EffectDescription> effects) => _effects = effects;
    public void SetGuaranteedEffects(List<EffectDescription> effects) => _guaranteedEffects = effects;

    public override void CleanUp()
    {
      base.CleanUp();
      DisposeAttackEntity();
      _owner = null;
    }

    public void OnParryCheckFrame()
    {
      // A disabled owner skips the transition, leaving the entity winding up so cleanup destroys
      // it.
      if (!_owner.isEnabled)
        return;
      if (_attackEntity.IsSafeEnabled())
      {
        _attackEntity.isWindingUp = false;
        _attackEntity.isCheckingParry = true;
        Hurtbox.ActivateDefault(_attackEntity.Id);
      }
    }

    public void OnFinished() => Destroy(gameObject);

    /// <summary>
    /// Picks a point in a box 0.35 wide ending at the hero's x and 0.5 tall centred on its y; a
    /// hero at (2, 1) gives x in [1.65, 2] and y in [0.75, 1.25].
    /// </summary>
    private Vector2 RandomPositionWithinHeroBody() =>
      new Vector2(UnityEngine.Random.Range(_hero.WorldPosition.x - .35f, _hero.WorldPosition.x),
        UnityEngine.Random.Range(_hero.WorldPosition.y - .25f, _hero.WorldPosition.y + .25f));

    private void DisposeAttackEntity()
    {
      _attackEntity.Release(this);
      // An entity still winding up never reached the parry check, so it is destroyed here; one
      // past that stage is only released.
      if (_attackEntity.isWindingUp)
        _attackEntity.SafeDestroy();
      _attackEntity = null;
    }
  }
}
