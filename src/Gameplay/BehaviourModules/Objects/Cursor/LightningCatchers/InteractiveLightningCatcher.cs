/*
 * Lets the player catch a lightning strike with the cursor. When the zone watcher reports the
 * cursor inside, Catch runs once. It applies the catch effects to the hero, sets the lightning
 * shader to the cursor height and plays the end state on the Override layer. It also strips the
 * strike's effects and spawns a catch effect at the cursor. With ParryToCatch set, the catch
 * succeeds only while the hero is repelling, so Catch is retried each frame the cursor stays
 * inside.
 */
using System.Collections.Generic;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.Gameplay;
using CodeBase.View.Controllers.Hero;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Infrastructure.InputService;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using static UnityEngine.Shader;
using static UnityEngine.Animator;
using Object = UnityEngine.Object;

namespace Gameplay.BehaviourModules.Objects.Cursor.LightningCatchers
{
  public class InteractiveLightningCatcher : ControllerBase
  {
    /// <summary>
    /// Shader property and animator trigger IDs are computed once and shared by all instances.
    /// </summary>
    private static readonly int LightningMoveHash = PropertyToID("_LightningMove");
    private static readonly int EndHash = StringToHash("End");

    public CursorZoneWatcher ZoneWatcher;
    public GameObject Lightning;
    public Transform Top;
    public Transform Bottom;
    public Renderer LightningRenderer;
    public GameObject OnCatchFxPrefab;
    public Animator Animator;
    public ApplyEffectOnEvent EffectsOnStrike;
    public bool ParryToCatch;
    public List<EffectDescription> CatchEffects;
    public UnityEvent OnCatch;
    private HeroController _hero;
    private InputService _inputService;
    private CameraController _cameras;
    /// <summary>
    /// Set on the first successful catch; together with the unsubscription, it keeps the catch from
    /// running twice.
    /// </summary>
    private bool _isCaught;
    private int _overrideLayerIndex;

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
      // Cached once; on catch the weight of this layer is raised to 1 so it overrides the base
      // animation.
      _overrideLayerIndex = Animator.GetLayerIndex("Override");
    }

    private void Catch()
    {
      // Reads as (ParryToCatch and not repelling) or already caught.
      if (ParryToCatch && !_hero.HeroDefense.IsRepelling || _isCaught)
        return;

      _isCaught = true;
      // Unsubscribed at once because the watcher raises OnCursorInside every frame the cursor is
      // inside.
      ZoneWatcher.OnCursorInside -= Catch;
      ApplyCatchEffectsOnHero();
      SetLightningLengthByCursorPosition();
      Animator.SetTrigger(EndHash);
      Animator.SetLayerWeight(_overrideLayerIndex, 1);
      // Empties the list held by EffectsOnStrike in place, so the caught strike carries no effects
      // afterward.
      EffectsOnStrike.Effects.Clear();
      OnCatch?.Invoke();
      SpawnCatchFx();
    }

    private void SetLightningLengthByCursorPosition()
    {
      float position = CursorWorldPosition().y;
      float topLength = Top.position.y - Bottom.position.y;
      // Maps the cursor height to 0 at Top and 1 at Bottom: with Top.y 5, Bottom.y 1 and the
      // cursor at 3, the result is (5-3)/4 = 0.5. Heights outside that span give values beyond 0
      // to 1.
      float target = (Top.position.y - position) / topLength;
      // Renderer.material returns this renderer's own material instance, so only this lightning
      // changes.
      LightningRenderer.material.SetFloat(LightningMoveHash, target);
    }

    private void SpawnCatchFx()
    {
      if (OnCatchFxPrefab) 
        Injected.Instantiate(OnCatchFxPrefab, CursorWorldPosition(), Quaternion.identity);
    }

    private void ApplyCatchEffectsOnHero()
    {
      foreach (EffectDescription description in CatchEffects) 
        CreateEffectEntity.AsEffect(description, EnvironmentProducer.Instance, _hero.Affectable);
    }

    private void DestroyLightning() => 
      Object.Destroy(Lightning.gameObject);

    /// <summary>
    /// Unsubscribes again here to cover the case where the catch never happened.
    /// </summary>
    public override void CleanUp()
    {
      base.CleanUp();
      ZoneWatcher.OnCursorInside -= Catch;
    }

    /// <summary>
    /// A z of 1 is the distance from the camera passed to ScreenToWorldPoint; only x and y are
    /// kept.
    /// </summary>
    private Vector2 CursorWorldPosition() => 
      _cameras.Camera.GameCamera
        .ScreenToWorldPoint(new Vector3(_inputService.MousePosition.x, _inputService.MousePosition.y, 1));
  }
}
