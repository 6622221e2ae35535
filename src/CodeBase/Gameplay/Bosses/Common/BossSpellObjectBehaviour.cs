/*
 * For as long as this object lives, it keeps a boss-dependant entity flagged as a boss spell
 * object and retains it. The entity is released and destroyed once EntityLifetime seconds of
 * enabled time have passed, or on cleanup. A negative lifetime turns the countdown off.
 */
using Gameplay.Bosses.Midgets;
using Gameplay.Components;
using UnityEngine;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.Common.Extensions;

namespace CodeBase.Gameplay.Bosses.Common
{
  public class BossSpellObjectBehaviour : ControllerBase
  {
    // for e.g. TNT dropper 
    // if its leaves the screen, we want to destroy it... somehow...
    public float EntityLifetime;

    private BossEntity _entity;
    private float _lifetimeLeft;

    protected override void OnStart()
    {
      base.OnStart();
      _entity = CreateBossEntity.AsBossDependant().With(x => x.isBossSpellObject = true);
      _entity.Retain(this);

      if (EntityLifetime >= 0)
        _lifetimeLeft = EntityLifetime;
    }

    public override void Update()
    {
      // A negative lifetime keeps the entity alive until CleanUp.
      if (EntityLifetime < 0)
        return;
      // The countdown only advances while the entity is enabled.
      if (!_entity.IsSafeEnabled())
        return;

      _lifetimeLeft -= UnityEngine.Time.deltaTime;

      if (_lifetimeLeft <= 0)
        DestroyEntity();
    }

    private void DestroyEntity()
    {
      _entity.SafeRelease(this);
      _entity.SafeDestroy();
      _entity = null;
    }

    public override void CleanUp()
    {
      base.CleanUp();
      DestroyEntity();
    }
  }
}
