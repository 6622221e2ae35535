/*
 * Animates and fires a trip wire tied to a parent enemy. While it is active, every frame it probes
 * for the player at points along the wire's right direction. A hit at MaxStretchDistance fires the
 * trap, a hit at a stretch frame's range shows that frame's sprite, and with no hit the original
 * sprite returns. The wire stops once the parent's monster is killed or after it fires.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using UnityEngine;
using UnityEngine.Events;
using View.Components.VisualFx;

namespace CodeBase.Gameplay.Projectiles.Views.GoldCatapult
{
  public class TripWire : EnemyDependant
  {
    public SpriteRenderer SpriteRenderer;
    public Transform Center;
    public LayerMask PlayerLayerMask;
    public float MaxStretchDistance = 0.6f;

    [Serializable]
    private class StretchFrame
    {
      public Sprite Sprite;
      public float Range;
    }

    [SerializeField]
    private StretchFrame[] _stretchFrames = Array.Empty<StretchFrame>();
    private Sprite _initialSprite;
    /// <summary>
    /// One slot is enough because the probe only asks whether any player collider covers the point.
    /// </summary>
    private Collider2D[] _cache = new Collider2D[1];

    protected override void OnAwake()
    {
      base.OnAwake();
      _initialSprite = SpriteRenderer.sprite;
    }

    protected override void OnStart()
    {
      base.OnStart();
      Parent.MonsterKilled += OnMonsterSubKilled;
    }

    private void OnMonsterSubKilled(MonsterKilledArgs obj) => 
      _active = false;

    [SerializeField]
    private bool _active = true;
    public VisualFx FiredFx;
    public UnityEvent OnTrigger;

    private void Update()
    {
      if(!_active)
        return;
      Vector2 center = Center.position.XY();
      if (CheckDistance(center + transform.right.XY() * MaxStretchDistance))
      {
        TriggerTrap();
        return;
      }
      // Scans from the last frame, so with ranges listed in ascending order the deepest stretch
      // that reaches the player is shown.
      for (int i = _stretchFrames.Length - 1; i >= 0; i--)
        if (CheckDistance(center + transform.right.XY() * _stretchFrames[i].Range))
        {
          SpriteRenderer.sprite = _stretchFrames[i].Sprite;
          return;
        }
      SpriteRenderer.sprite = _initialSprite;
    }

    private bool CheckDistance(Vector2 center) => 
      (Physics2D.OverlapPointNonAlloc(center, _cache, PlayerLayerMask) > 0);

    private void TriggerTrap()
    {
      // Cleared before the fx and event run, so later frames never fire the trap again.
      _active = false;
      FiredFx.Play();
      OnTrigger.Invoke();
    }
  }
}
