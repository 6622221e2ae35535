/*
 * Reacts when Parried is added to an attack that has a HitImpactPosition. For each such attack it
 * plays the parry fx at that point, shakes the camera and plays the hit-repel sound. The fx scale
 * defaults to 1 when the attack has no ParryFxScale.
 */
using System.Collections.Generic;
using Assets.CodeBase.Infrastructure.Services;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Components.Sounds;
using Assets.CodeBase.View.Fx;
using Assets.Entitas;
using Entitas;
using Infrastructure.Injection;
using Infrastructure.InputService;
using UnityEngine;

namespace Gameplay.Combat.Attacks.Systems
{
  public class PlayParryFxSystem : ReactiveSystem<AttackEntity>
  {
    private readonly LazyResolve<IFxService> _fxService;
    private readonly InputService _inputService;
    private readonly ISoundService _soundService;

    public PlayParryFxSystem(
      AttackContext attackContext, 
      LazyResolve<IFxService> fxService,
      InputService inputService,
      ISoundService soundService
    ) : base(attackContext)
    {
      _fxService = fxService;
      _inputService = inputService;
      _soundService = soundService;
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.Parried.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isParried && attack.hasHitImpactPosition;

    protected override void Execute(List<AttackEntity> attacks)
    {
      foreach (AttackEntity attack in attacks)
      {
        _fxService.Value.PlayParryFx(
          attack.HitImpactPosition, 
          true, 
          attack.hasParryFxScale ? attack.ParryFxScale : 1);

        // Runs once per parried attack, so several parries in one frame each trigger their own
        // shake and sound.
        ShakeCamera(attack);
        _soundService.PlayHitRepel();
      }
    }

    private static void ShakeCamera(AttackEntity attack)
    {
      // Only a scale strictly above 1.5 gives the strong shake. Example: a scale of 2 is strong,
      // while 1.5 or a missing scale gives the normal shake.
      if(attack.hasParryFxScale && attack.ParryFxScale > 1.5f) 
        CreateEntity.AsStrongCameraShake();
      else 
        CreateEntity.AsCameraShake();
    }
  }
}
