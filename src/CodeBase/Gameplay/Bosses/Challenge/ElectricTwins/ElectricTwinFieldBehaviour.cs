/*
 * While the cursor stays inside Zone, applies a charge-buildup effect from the monster to the
 * player, at most once per ChargeBuildupPeriod. FixedUpdate counts the throttle timer down, and
 * BuildUpCharge fires only once it has reached zero.
 */
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.BehaviourModules.Objects.Cursor;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.Challenge.ElectricTwins
{
  public class ElectricTwinFieldBehaviour : EnemyDependant
  {
    public float ChargeBuildupPeriod = 2.5f;
    public CursorZoneWatcher Zone;
    public EffectTypeId ChargeBuildupEffectId;
    private float _tickTimer;

    protected override void OnAwake()
    {
      base.OnAwake();
      Zone.OnCursorInside += BuildUpCharge;
    }

    private void FixedUpdate()
    {
      if (_tickTimer > 0)
        _tickTimer -= Time.fixedDeltaTime;
    }

    private void BuildUpCharge()
    {
      // Still cooling down from the last application, so this cursor report is ignored.
      if (_tickTimer > 0)
        return;

      CreateEffectEntity.AsEffect(EffectDescription.FromId(ChargeBuildupEffectId), Monster, Player, true)
        .ReplaceInitialBuildup(0.5f);

      // Adding instead of assigning keeps overshoot: a timer at -0.02 becomes 2.48 with the
      // default 2.5 period.
      _tickTimer += ChargeBuildupPeriod;
    }

    public override void CleanUp()
    {
      base.CleanUp();
      Zone.OnCursorInside -= BuildUpCharge;
    }
  }
}
