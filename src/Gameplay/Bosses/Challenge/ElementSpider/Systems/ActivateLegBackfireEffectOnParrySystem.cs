/*
 * When an attack carrying an elemental leg becomes parried, this plays a backfire effect for that
 * leg and creates a buildup effect of the same element on the attacker. The attacker is both
 * source and target of the effect. Only entities that newly gain both components are collected. A
 * leg of None produces neither the visual effect nor the buildup.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using Entitas;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.ElementSpider.Systems
{
  public class ActivateLegBackfireEffectOnParrySystem : ReactiveSystem<AttackEntity>
  {
    private readonly EffectRepository _effectRepository;

    public ActivateLegBackfireEffectOnParrySystem(AttackContext attacks, EffectRepository effectRepository) : base(attacks)
    {
      _effectRepository = effectRepository;
    }

    /// <summary>
    /// The collector fires when an entity enters the group holding both components, whichever
    /// component was added last.
    /// </summary>
    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.AllOf(AttackMatcher.ElementalLeg, AttackMatcher.Parried).Added());

    /// <summary>
    /// Rechecks both components, since an entity can change between collection and execution.
    /// </summary>
    protected override bool Filter(AttackEntity entity) => entity.isParried && entity.hasElementalLeg;

    protected override void Execute(List<AttackEntity> attacks)
    {
      foreach (AttackEntity attack in attacks)
      {
        // Producer is the spider that made the attack, so the visual effect plays at its nailed
        // effect point.
        PlayIndicationFx(attack.ElementalLeg, attack.Producer.Appearance.NailedFxParent().position);
        BuildupBackfireEffect(attack.ElementalLeg, attack.Producer);
      }
    }

    /// <summary>
    /// Passing the spider as source, target and initiator turns the parried attack's element back
    /// on the spider itself.
    /// </summary>
    private void BuildupBackfireEffect(ElementalLeg leg, IAffectable spider)
    {
      switch (leg)
      {
        case ElementalLeg.Ice:
          CreateEffectEntity.AsEffect(_effectRepository.ImprintFor(EffectTypeId.SpiderIceBuildup), spider, spider, asInitiator: true, spider.Appearance.NailedFxParent().position);
          break;
        case ElementalLeg.Fire:
          CreateEffectEntity.AsEffect(_effectRepository.ImprintFor(EffectTypeId.SpiderFireBuildup), spider, spider, asInitiator: true, spider.Appearance.NailedFxParent().position);
          break;
        case ElementalLeg.Poison:
          CreateEffectEntity.AsEffect(_effectRepository.ImprintFor(EffectTypeId.SpiderPoisonBuildup), spider, spider, asInitiator: true, spider.Appearance.NailedFxParent().position);
          break;
      }
    }

    /// <summary>
    /// Each leg maps to its own backfire effect resource path.
    /// </summary>
    private void PlayIndicationFx(ElementalLeg elementalLeg, Vector3 position)
    {
      switch (elementalLeg)
      {
        case ElementalLeg.Ice:
          CreateEntity.AsEffectFx("Gameplay/Enemies/Challenge/element_spider/ES_Backfire/Backfire_Ice", position);
          break;
        case ElementalLeg.Fire:
          CreateEntity.AsEffectFx("Gameplay/Enemies/Challenge/element_spider/ES_Backfire/Backfire_Fire", position);
          break;
        case ElementalLeg.Poison:
          CreateEntity.AsEffectFx("Gameplay/Enemies/Challenge/element_spider/ES_Backfire/Backfire_Poison", position);
          break;
      }
    }
  }
}
