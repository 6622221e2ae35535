/*
 * Imprint that adds a ChanneledAttackBehaviour, together with the serializable settings for it.
 * These cover timings, effect type and value, stamina damage, affected and boundary layers, and
 * optional redirection. The AddBehaviourComponent override only defers to the base.
 */
using System;
using CodeBase.Gameplay.BehaviourModules.Imprints;
using Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Common;
using Gameplay.Channeled;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.BehaviourModules.Imprints
{
  public class ChanneledImprint : SimpleImprint<ChanneledAttackBehaviour>
  {
    public ChanneledAttackSettings Settings = new ChanneledAttackSettings();
    public ChanneledAttackFx ChanneledAttackFx;
    protected override ChanneledAttackBehaviour AddBehaviourComponent(MinionController minionController)
    {
      return base.AddBehaviourComponent(minionController);
    }
  }

  [Serializable]
  public class ChanneledAttackSettings
  {
    /// <summary>
    /// Travel plus channel, so the defaults give 0.2 + 5 = 5.2.
    /// </summary>
    public float TotalTime => TravelTime + ChannelTime;
    public float TravelTime = .2f;
    public float ChannelTime = 5f;
    public float EffectValue = 1f;
    public EffectTypeId EffectId = EffectTypeId.Damage;
    public Element EffectElement;
    public FloatValue StaminaDamage = new FloatValue(1f);
    public LayerMask AffectedLayers;
    public LayerMask Boundary;
    public float DamageDelay = .2f;
    public float DamagePeriod = 1f;
    public ChanneledAttackRedirectSettings RedirectSettings = new ChanneledAttackRedirectSettings();
  }

  [Serializable]
  public class ChanneledAttackRedirectSettings
  {
    public bool Redirect;
    public EffectTypeId EffectId = EffectTypeId.Damage;
    public float EffectValue = 1f;
    public LayerMask BlockingLayers;
    public float ReflectionSphereOffsetX;
    /// <summary>
    /// FormerlySerializedAs lets data saved under ReflectionSphereScale load into this field; the
    /// inspector limits it to 0.1–3.
    /// </summary>
    [FormerlySerializedAs("ReflectionSphereScale")] [Range(0.1f, 3f)]  public float ReflectionSphereSize = 1f;
  }
}
