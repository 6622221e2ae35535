/*
 * A behaviour module that makes its monster throw a projectile prefab toward the hero, either in a
 * straight line or in a random arc. Act does not launch directly. It binds LaunchProjectile to an
 * animation frame callback or a cast point callback on the conductor and restarts the cooldown,
 * and the projectile spawns when that callback fires. When the projectile arrives, an effect
 * entity is created at the reached position from OnReachEffect with the configured overrides.
 * CopyTo copies the settings onto another object.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Projectiles.UpgradesModules;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using Entitas;
using Gameplay.BehaviourModules;
using Gameplay.EffectProcessing.Common;
using Gameplay.Projectiles;
using Gameplay.Projectiles.Views;
using Mechanics;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
  public class ThrowProjectiles : BehaviourModule, ICopyable
  {
    public LaunchType LaunchType;
 
    [Range(0, 1000)]
    public float MinThrowForceX;
    
    [Range(0, 1000)]
    public float MinThrowForceY;
    
    [Range(0, 1000)]
    public float MaxThrowForceX;
    
    [Range(0, 1000)]
    public float MaxThrowForceY;

    [Range(0, 100)]
    public float LinearSpeed;

    [Range(0, 200)]
    public float LinearAngularVelocity;

    public EffectTypeId OnReachEffect;
    public float ReachEffectAoe;
    public float ReachEffectValue;
    public float ReachEffectPeriod;
    public float ReachEffectValueAmplification;
    public float ReachEffectDuration;
    public Element ReachEffectElement;

    public Projectile ProjectilePref;
    public Vector3 StartPos;
    public Transform StartPoint;
    public Quaternion StartRotation = Quaternion.identity;

    [FormerlySerializedAs("PoiseDamageOnBlock")] public float StaminaDamageOnBlock;
    public int AbilityAnimationIndex = 1;
    public int CastIndex = -1;

    public float ThrowCooldown
    {
      get => Cooldown;
      set => Cooldown = value;
    }

    protected override void OnStart()
    {
      base.OnStart();
      // Priority starts at High, and DecreasePriority lowers it after each Act.
      Priority = ActionPriority.High;
      // When other modules share the parent, a delay of 3 follows this action. Otherwise
      // AfterActionDelay keeps its existing value.
      if (Parent.AttachedModules.Count > 1)
        AfterActionDelay = 3;
      
      ResetCooldown();
    }

    public override void Update()
    {
      if (!Parent.IsActive)
        return;
      
      bool monsterMute = Parent.Monster.State.IsStunned;
    }

    public override bool IsReady() =>
      Parent.IsActive 
      && !Player.IsDead
      && !Monster.State.IsStunned
      && !Monster.State.IsSilenced
      && CooldownIsUp();

    public override void Act()
    {
      base.Act();

      // Binds the launch to the chosen ability animation's frame callback and plays that
      // animation. An index outside 1 to 9 still plays the animation but binds nothing.
      void StartAbilityAnimation()
      {
        switch (AbilityAnimationIndex)
        {
          case 1: Parent.Conductor.Ability1FrameCallback = LaunchProjectile; break;
          case 2: Parent.Conductor.Ability2FrameCallback = LaunchProjectile; break;
          case 3: Parent.Conductor.Ability3FrameCallback = LaunchProjectile; break;
          case 4: Parent.Conductor.Ability4FrameCallback = LaunchProjectile; break;
          case 5: Parent.Conductor.Ability5FrameCallback = LaunchProjectile; break;
          case 6: Parent.Conductor.Ability6FrameCallback = LaunchProjectile; break;
          case 7: Parent.Conductor.Ability7FrameCallback = LaunchProjectile; break;
          case 8: Parent.Conductor.Ability8FrameCallback = LaunchProjectile; break;
          case 9: Parent.Conductor.Ability9FrameCallback = LaunchProjectile; break;
        }
        Parent.Conductor.PlayAbility(AbilityAnimationIndex);
      }

      void SubscribeCastPoint()
      {
        switch (CastIndex)
        {
          case 1: Parent.Conductor.Cast1PointCallback = LaunchProjectile; break;
          case 2: Parent.Conductor.Cast2PointCallback = LaunchProjectile; break;
          case 3: Parent.Conductor.Cast3PointCallback = LaunchProjectile; break;
          case 4: Parent.Conductor.Cast4PointCallback = LaunchProjectile; break;
        }
      }

      // A positive CastIndex uses the cast point callback and starts no animation here, so a
      // CastIndex of 5 or higher binds nothing. The default of -1 takes the animation path.
      if (CastIndex > 0)
        SubscribeCastPoint();
      else
        StartAbilityAnimation();

      // Priority and cooldown change as soon as Act runs, before the callback actually launches
      // the projectile.
      DecreasePriority();
      RewindupCooldown();
    }
    
    protected void DecreasePriority()
    {
      // Each call lowers priority by one step. Once it reaches zero or less it resets to Medium
      // instead of going lower.
      Priority -= 1;
      if (Priority <= 0)
        Priority = ActionPriority.Medium;
    }

    public void LaunchProjectile()
    {
      // The producer collider is the parent's hitbox when a hit detector exists, and null
      // otherwise. The projectile is turned to the parent's facing and given the stamina damage to
      // apply on block.
      Projectile projectile = Injected.Instantiate(ProjectilePref, GetStartPoint(), StartRotation)
        .SetProducerCollider(Parent.HitDetector != null ? Parent.HitDetector.Hitbox : null)
        .With(x => x.transform.Turn(Parent.Graphics.TurnDirection))
        .With(x => x.StaminaDamageOnBlock = StaminaDamageOnBlock);
      
      // Launch types other than Linear and Toss leave the projectile spawned but not launched.
      switch (LaunchType)
      {
        case LaunchType.Linear: LaunchLinearly(projectile); break;
        case LaunchType.Toss: Toss(projectile); break;
      }

      // After launch only the cast point callback is cleared, and ability frame callbacks stay
      // bound. The entity's performed-cast-point flag is reset even when CastIndex selects no cast
      // point.
      void UnsubscribeCastPoint()
      {
        switch (CastIndex)
        {
          case 1: Parent.Conductor.Cast1PointCallback = null; break;
          case 2: Parent.Conductor.Cast2PointCallback = null; break;
          case 3: Parent.Conductor.Cast3PointCallback = null; break;
          case 4: Parent.Conductor.Cast4PointCallback = null; break;
        }

        Parent.MinionEntity.isPerformedCastPoint = false;
      }
      
      UnsubscribeCastPoint();
    }

    private Vector3 GetStartPoint()
    {
      // An assigned StartPoint transform takes precedence. Otherwise StartPos is read as an offset
      // in the parent's local space.
      return StartPoint
        ? StartPoint.position
        : Parent.transform.TransformPoint(StartPos);
    }

    private void LaunchLinearly(Projectile projectile)
    {
      // The projectile starts one unit toward the hero on X and aims at a point 1000 units further
      // the same way. For example, with the hero on the left the direction is -1, so a projectile
      // at x = 5 starts at 4 and heads for -996.
      Vector3 startPos = projectile.transform.position.AddX(DirectionByPlayerPos());
      projectile.LaunchLinearly(startPos, 
        to: startPos
          .AddX(DirectionByPlayerPos() * 1000), LinearSpeed, 
        LinearAngularVelocity, AffectOnReach);
    }

    private void Toss(Projectile projectile)
    {
      // The magnitude is drawn between the min and max X forces and then signed toward the hero,
      // while Y is drawn separately and never flipped. For example, a range of 200 to 400 with the
      // hero on the left gives an X force between -400 and -200.
      float xForce = DirectionByPlayerPos() * UnityEngine.Random.Range(MinThrowForceX, MaxThrowForceX);
      
      var force = new Vector2(
        xForce, 
        UnityEngine.Random.Range(MinThrowForceY, MaxThrowForceY));
      
      projectile.ArcThrow(force, AffectOnReach);
    }

    private void AffectOnReach(Vector3 reachedWorldPos, Collider2D col)
    {
      // Each override is applied only when its setting is positive, or for the element when it is
      // not Physical. Zero values and Physical keep whatever the effect imprint defines.
      CreateEffectEntity.AsEffect(Repo.Effects.ImprintFor(OnReachEffect), Parent.Monster, null, asInitiator: true, reachedWorldPos)
        .Do(x => x.ReplaceAoe(ReachEffectAoe),
          ReachEffectAoe > 0)
        
        .Do(x => x.ReplaceEffectValue(ReachEffectValue),
          ReachEffectValue > 0)
        
        .Do(x => x.ReplaceElement(ReachEffectElement),
          ReachEffectElement != Element.Physical)
        
        .Do(x => x.ReplaceValueAmplification(ReachEffectValueAmplification),
          ReachEffectValueAmplification > 0);
    }

    private Vector2 GetLinearTargetByPlayerPosition() => 
      new Vector2(DirectionByPlayerPos() * 1000, 0);

    /// <summary>
    /// Mathf.Sign returns 1 for zero, so a hero at exactly the same X counts as being on the right.
    /// </summary>
    private float DirectionByPlayerPos() => 
      Mathf.Sign(Game.Hero.WorldPosition.x - Parent.WorldPosition.x);

    
    public void CopyTo(GameObject other)
    {
      // The StartPoint transform is not carried over, so the copy computes its launch position
      // from StartPos.
      var monoCopy = other.AddComponent<ThrowProjectiles>();
      monoCopy.Cooldown = ThrowCooldown;
      monoCopy.LaunchType = LaunchType;
      monoCopy.MinThrowForceX = MinThrowForceX;
      monoCopy.MinThrowForceY = MinThrowForceY;
      monoCopy.MaxThrowForceX = MaxThrowForceX;
      monoCopy.MaxThrowForceY = MaxThrowForceY;
      monoCopy.LinearSpeed = LinearSpeed;
      monoCopy.LinearAngularVelocity = LinearAngularVelocity;
      monoCopy.OnReachEffect = OnReachEffect;
      monoCopy.ReachEffectAoe = ReachEffectAoe;
      monoCopy.ReachEffectValue = ReachEffectValue;
      monoCopy.ReachEffectPeriod = ReachEffectPeriod;
      monoCopy.ReachEffectDuration = ReachEffectDuration;
      monoCopy.ReachEffectValueAmplification = ReachEffectValueAmplification;
      monoCopy.ReachEffectElement = ReachEffectElement;
      monoCopy.ProjectilePref = ProjectilePref;
      monoCopy.StartPos = StartPos;
      monoCopy.StartRotation = StartRotation;
      monoCopy.StaminaDamageOnBlock = StaminaDamageOnBlock;
      monoCopy.AbilityAnimationIndex = AbilityAnimationIndex;
      monoCopy.CastIndex = CastIndex;
    }
  }
}
