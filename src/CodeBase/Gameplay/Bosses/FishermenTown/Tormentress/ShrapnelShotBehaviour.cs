/*
 * Plays the boss's shrapnel ability animation and, after a delay, spawns the shrapnel prefab at
 * the hero's feet. The overload also gives the spawned object's ApplyEffectOnEvent child a list of
 * effects.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using CodeBase.View.Controllers.Hero;
using Common;
using Gameplay.EffectProcessing;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  public class ShrapnelShotBehaviour : BehaviourModule
  {
    public GameObject ShrapnelPrefab;
    /// <summary>
    /// Index passed to the conductor to choose which ability animation plays.
    /// </summary>
    public int AbilityIndex = 2;
    public float FallDelay = 5f;

    private HeroController _hero;

    [Inject]
    private void Construct(HeroController hero) =>
      _hero = hero;

    public override void Act()
    {
      Conductor.PlayAbility(AbilityIndex);
      Delay.WithCoroutineFor(FallDelay, this, () => ShrapnelPrefab.Instantiate(_hero.Bottom, Quaternion.identity));
    }

    public void Act(List<EffectDescription> effects, float fallDelay)
    {
      Conductor.PlayAbility(AbilityIndex);
      Delay.WithCoroutineFor(fallDelay, this, () => 
      {
        ShrapnelPrefab.Instantiate(_hero.Bottom, Quaternion.identity)
          .GetComponentInChildren<ApplyEffectOnEvent>()
          .With(x => x.Effects = effects.ToList());
      });
    }

    public void ShootShrapnel() => 
      Act();
  }
}
