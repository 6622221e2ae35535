/*
 * Reacts when Parried is added to an attack. It changes the stamina of the attack's producer by a
 * fixed -10, so the side whose attack was parried loses stamina. Attacks without a producer are
 * filtered out.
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
  public class ReduceParryTargetStamina : ReactiveSystem<AttackEntity>
  {
    /// <summary>
    /// Negative because it is passed to ModifyStamina as a change, not as a new value.
    /// </summary>
    private const int StaminaDamageOnParry = -10;
    
    private readonly LazyResolve<IFxService> _fxService;
    private readonly InputService _inputService;
    private readonly ISoundService _soundService;

    public ReduceParryTargetStamina(AttackContext attackContext) : base(attackContext)
    {
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> attackContext) =>
      attackContext.CreateCollector(AttackMatcher.Parried.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isParried && attack.hasProducer;

    protected override void Execute(List<AttackEntity> attacks)
    {
      // Applied once per parried attack, so two parries collected in the same frame cost 20.
      foreach (AttackEntity attack in attacks) 
        attack.Producer.ModifyStamina(StaminaDamageOnParry);
    }
  }
}
