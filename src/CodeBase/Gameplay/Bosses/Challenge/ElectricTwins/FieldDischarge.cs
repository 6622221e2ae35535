/*
 * Creates a field-discharge effect from the monster to the player at a given world position, and
 * logs the effect id first. Awake and CleanUp only defer to the base class.
 */
using UnityEngine;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.BehaviourModules.Objects.Cursor;
using Gameplay.EffectProcessing;

namespace CodeBase.Gameplay.Bosses.Challenge.ElectricTwins
{
  public class FieldDischarge : EnemyDependant
  {
    public EffectTypeId FieldDischargeId;
    public CursorZoneWatcher Zone;

    protected override void OnAwake()
    {
      base.OnAwake();
    }

    private void Discharge(Vector3 worldPosition)
    {
      Debug.Log($"{FieldDischargeId} Entered");
      global::Gameplay.EffectProcessing.Common.CreateEffectEntity
        .AsEffect(EffectDescription.FromId(FieldDischargeId), Monster, Player, true)
        .ReplaceWorldPosition(worldPosition);
    }

    public override void CleanUp()
    {
      base.CleanUp();
    }
  }
}
