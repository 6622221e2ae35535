/*
 * Behaviour module that throws an activatable prefab from LaunchPosition toward the hero's feet.
 * Act subscribes Launch to ability 1's frame callback and plays that ability. Launch unsubscribes
 * itself and starts the throw to a point between the hero and the launch point.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using CodeBase.View.Controllers.Hero;
using Common;
using Gameplay.BehaviourModules.Objects.Bombs;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules
{
  public class ThrowActivatableOnGround : BehaviourModule
  {
    public ThrowActivatableTween ActivatablePrefab;
    public Transform LaunchPosition;

    public float ThrowTime = 1;
    public FloatValue DeltaYEnd = new FloatValue(0f);

    [Tooltip("Position between hero and monster from 0 ro 1")]
    public FloatValue LerpXEnd = new FloatValue(0.5f);

    private Vector3 _heroBottom;
    public float ThrowCooldown;

    [Inject]
    private void Construct(HeroController heroController)
    {
      // Bottom is copied once at injection, so the target uses that stored position, not where the
      // hero stands at throw time.
      _heroBottom = heroController.Bottom;
      Cooldown = ThrowCooldown;
      AfterActionDelay = ThrowTime;
    }

    protected override void OnAwake()
    {
      base.OnAwake();

      Priority = ActionPriority.High;
    }

    public override bool IsReady()
    {
      return Parent.IsActive && !Player.IsDead && !Monster.State.IsStunned && !Monster.State.IsSilenced && CooldownIsUp();
    }

    public override void Act()
    {
      base.Act();
      Conductor.Ability1FrameCallback += Launch;
      Parent.Conductor.PlayAbility(1);
      RewindupCooldown();
    }

    private void Launch()
    {
      // Removed first so that one Act produces exactly one throw.
      Conductor.Ability1FrameCallback -= Launch;
      var launchPoint = LaunchPosition.position.Z(0);

      // x is interpolated from the hero toward the launch point: with LerpXEnd 0.5, hero x 0 and
      // launch x 10, the end x is 5. y is the hero's bottom plus DeltaYEnd.
      var endPoint = new Vector3(Mathf.Lerp(_heroBottom.x, launchPoint.x, LerpXEnd.Value()), _heroBottom.y + DeltaYEnd.Value());
      Injected.Instantiate(ActivatablePrefab, launchPoint, Quaternion.identity).Throw(launchPoint, endPoint, ThrowTime);
    }
  }
}
