/*
 * A simpler catch variant. When the cursor is inside the watcher's zone, Catch applies the catch
 * effects to the hero and raises OnCatch. It then fades the lightning out before destroying it and
 * spawns an optional effect at the cursor. ParryToCatch makes success depend on the hero repelling
 * at that moment; until then, Catch is tried again each frame the cursor is inside.
 */
using System.Collections.Generic;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.Controllers.Hero;
using DG.Tweening;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Infrastructure.InputService;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Cursor.LightningCatchers
{
  public class LightningCatcher : ControllerBase
  {
    public CursorZoneWatcher ZoneWatcher;
    public GameObject Lightning;
    public List<EffectDescription> CatchEffects;
    public UnityEvent OnCatch;
    public GameObject OnCatchFxPrefab;
    public float FadeTime = 0.5f;
    public bool ParryToCatch;
    private HeroController _hero;
    private InputService _inputService;
    private CameraController _cameras;

    [Inject]
    private void Construct(HeroController hero, InputService inputService, CameraController cameras)
    {
      _cameras = cameras;
      _inputService = inputService;
      _hero = hero;
    }
    
    protected override void OnAwake()
    {
      base.OnAwake();
      
      ZoneWatcher.OnCursorInside += Catch;
    }

    private void Catch()
    {
      if (ParryToCatch && !_hero.HeroDefense.IsRepelling)
        return;

      // This unsubscription is the only guard against a second catch, since no caught flag is
      // kept.
      ZoneWatcher.OnCursorInside -= Catch;

      // Effects are credited to the environment producer and target the hero.
      foreach (EffectDescription description in CatchEffects) 
        CreateEffectEntity.AsEffect(description, EnvironmentProducer.Instance, _hero.Affectable);

      OnCatch?.Invoke();
      DestroyLightning();
      if (OnCatchFxPrefab) 
        Injected.Instantiate(OnCatchFxPrefab, CursorWorldPosition(), Quaternion.identity);
    }

    private void DestroyLightning()
    {
      // LeanTween fades the object's alpha to 0 over FadeTime. Destruction waits for completion,
      // so the lightning stays visible while it fades.
      LeanTween.alpha(Lightning, 0, FadeTime)
        .setOnComplete(() => Destroy(Lightning.gameObject));
    }
    
    /// <summary>
    /// Removes the handler here too, covering the case where the cursor never caught the lightning.
    /// </summary>
    public override void CleanUp()
    {
      base.CleanUp();
      ZoneWatcher.OnCursorInside -= Catch;
    }

    /// <summary>
    /// A z of 1 is the camera distance given to ScreenToWorldPoint; only x and y are returned.
    /// </summary>
    private Vector2 CursorWorldPosition() => 
      _cameras.Camera.GameCamera
        .ScreenToWorldPoint(new Vector3(_inputService.MousePosition.x, _inputService.MousePosition.y, 1));
  }
}
