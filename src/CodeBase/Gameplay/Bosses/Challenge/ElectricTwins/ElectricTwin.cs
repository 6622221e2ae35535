/*
 * Each twin's own component: it keeps the twin's two fields hidden until a battle uses them. On
 * start it points the twin's minion entity at its own game object, disables the arbiter and waits
 * for the twin to enter battle. On battle entry it builds a parry effect that has the twin's
 * monster as both source and target. CleanUp drops the subscription and destroys that effect.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.Challenge.ElectricTwins
{
  public class ElectricTwin : EnemyDependant
  {
    public ElectricTwinFieldBehaviour PositiveField;
    public ElectricTwinFieldBehaviour NegativeField;
    /// <summary>
    /// ActivateField turns on only this field, so it decides which polarity the twin shows first.
    /// </summary>
    public ElectricTwinFieldBehaviour FirstToActivate;
    public EffectTypeId OnParryEffect;
    private EffectEntity _onParryEffect;

    protected override void OnAwake()
    {
      base.OnAwake();
      // Both fields start hidden; nothing shows until ActivateField runs.
      PositiveField.gameObject.SetActive(false);
      NegativeField.gameObject.SetActive(false);
    }

    protected override void OnStart()
    {
      base.OnStart();
      Parent.MinionEntity.ReplaceGameObj(Parent.gameObject);
      Parent.OnEnteredBattle += EnteredBattle;
      Parent.Arbiter.Disable();
    }

    private void EnteredBattle() =>
      _onParryEffect = global::Gameplay.EffectProcessing.Common.CreateEffectEntity.AsEffect(
        Repo.Effects.ImprintFor(OnParryEffect), Monster, Monster, false);

    public void ActivateField() =>
      FirstToActivate.gameObject.SetActive(true);

    public void ReversePolarity()
    {
      // Each field is toggled by its own state, so if only one is on they swap; if both are off,
      // both turn on.
      PositiveField.gameObject.SetActive(!PositiveField.gameObject.activeSelf);
      NegativeField.gameObject.SetActive(!NegativeField.gameObject.activeSelf);
    }

    public override void CleanUp()
    {
      base.CleanUp();
      Parent.OnEnteredBattle -= EnteredBattle;
      _onParryEffect.SafeDestroy();
    }
  }
}
