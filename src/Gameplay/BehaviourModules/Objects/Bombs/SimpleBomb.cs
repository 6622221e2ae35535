/*
 * Bomb that, once activated, hides its renderers, shows an explosion object, plays a sound and
 * then schedules its own removal. Activate either plays DetonationFx and detonates when that fx
 * finishes, or detonates at once or after DetonationDelay. The second path is taken when
 * NoDetonationFx is set or no fx is assigned. After detonating it waits DetonationTime before
 * adding a SelfDestruct whose fuse is DestroyDelay.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using View.Components.Sounds;
using View.Components.VisualFx;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Bombs
{
  public class SimpleBomb : ControllerBase, IActivatable
  {
    public GameObject BombExplosion;
    public float DetonationTime = .5f;
    public float DestroyDelay = 2f;
    public VisualFx DetonationFx;
    public bool NoDetonationFx;
    public float DetonationDelay;
    public bool ActiveOnStart;
    [SerializeField] private List<Renderer> _bombRenderers = new List<Renderer>();
    public PlayRandomSound ExplosionSound;

    protected override void OnAwake()
    {
      base.OnAwake();
      // Falls back to this object's own SpriteRenderer when no renderers were assigned.
      if (_bombRenderers.IsNullOrEmpty())
      {
        _bombRenderers = new List<Renderer>
        {
          GetComponent<SpriteRenderer>()
        };
      }
    }

    protected override void OnStart()
    {
      base.OnStart();
      if (ActiveOnStart)
      {
        Activate();
      }
    }

    public void Activate()
    {
      if (NoDetonationFx || !DetonationFx)
      {
        DetonateWithoutDetonationFx();
        return;
      }
      DetonationFx.Play(Detonate);
    }

    /// <summary>
    /// DetonationDelay applies only on this path; with fx, the fx playback sets the delay.
    /// </summary>
    private void DetonateWithoutDetonationFx()
    {
      if (DetonationDelay <= 0f)
      {
        Detonate();
        return;
      }
      global::Common.Delay.WithCoroutineFor(DetonationDelay, this, Detonate);
    }

    private void Detonate()
    {
      if (!_bombRenderers.IsNullOrEmpty())
      {
        foreach (Renderer bombRenderer in _bombRenderers)
        {
          bombRenderer.enabled = false;
        }
      }
            
      BombExplosion.SetActive(true);
      ExplosionSound.Play();
      global::Common.Delay.For(DetonationTime, () => 
          gameObject.AddComponent<SelfDestruct>().With(x =>
          {
            x.SetFuseTime(DestroyDelay);
          }));
    }
  }
}
