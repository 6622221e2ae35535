/*
 * Behaviour module that, when ready, plays ability AbilityIndex on the parent's conductor and
 * spawns a PassingProjectile on that ability's frame callback. Readiness needs an active parent, a
 * living player, a monster that is neither stunned nor silenced, and an elapsed cooldown. Act then
 * restarts the cooldown. The boundary container is switched on at start. Each projectile gets the
 * module's effects, the monster as producer, and a random bounce direction.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using Gameplay.BehaviourModules.Objects.Bouncing;
using Gameplay.EffectProcessing;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules
{
  public class SpawnPassingProjectiles : BehaviourModule
  {
    public float SpawnCooldown;
    public GameObject ProjectilePrefab;
    public GameObject BoundaryContainer;
    public Transform StartPoint;
    public int AbilityIndex;
    public List<EffectDescription> Effects;

    [Inject]
    void Construct()
    {
      // Cooldown is copied from SpawnCooldown during injection, so later changes to SpawnCooldown
      // do not affect it.
      Cooldown = SpawnCooldown;
    }

    protected override void OnAwake()
    {
      base.OnAwake();

      Priority = ActionPriority.High;
    }

    protected override void OnStart()
    {
      BoundaryContainer.SetActive(true);
    }

    public override bool IsReady()
    {
      return Parent.IsActive && !Player.IsDead && !Monster.State.IsStunned && !Monster.State.IsSilenced && CooldownIsUp();
    }

    public override void Act()
    {
      SpawnOnAbility(AbilityIndex, Effects);
      RewindupCooldown();
    }


    public void SpawnOnAbility(int abilityIndex, List<EffectDescription> effects)
    {
      // Only indices 1 to 9 set a callback. Any other value still plays the ability but spawns
      // nothing.
      switch (abilityIndex)
      {
        case 1:
          // Assigning here replaces any callback already set for that ability.
          Parent.Conductor.Ability1FrameCallback = () => Spawn(effects);
          break;
        case 2:
          Parent.Conductor.Ability2FrameCallback = () => Spawn(effects);
          break;
        case 3:
          Parent.Conductor.Ability3FrameCallback = () => Spawn(effects);
          break;
        case 4:
          Parent.Conductor.Ability4FrameCallback = () => Spawn(effects);
          break;
        case 5:
          Parent.Conductor.Ability5FrameCallback = () => Spawn(effects);
          break;
        case 6:
          Parent.Conductor.Ability6FrameCallback = () => Spawn(effects);
          break;
        case 7:
          Parent.Conductor.Ability7FrameCallback = () => Spawn(effects);
          break;
        case 8:
          Parent.Conductor.Ability8FrameCallback = () => Spawn(effects);
          break;
        case 9:
          Parent.Conductor.Ability9FrameCallback = () => Spawn(effects);
          break;
      }

      Parent.Conductor.PlayAbility(abilityIndex);
    }

    void Spawn(List<EffectDescription> effects)
    {
      var obj = Injected.Instantiate(ProjectilePrefab, StartPoint.position, Quaternion.identity).GetComponent<PassingProjectile>();
      obj.Effects = effects;
      obj.SetProducer(Monster);
      // Picks one of two launch directions with about equal odds: up-left (-0.5, 1) or right-down
      // (1, -0.5).
      obj.GetComponent<BouncingProjectileMovement>().Launch(Random.Range(0f, 1f) > 0.5f ? new Vector2(-0.5f, 1f) : new Vector2(1, -0.5f));
    }
  }
}
