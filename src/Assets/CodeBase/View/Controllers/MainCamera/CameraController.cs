/*
 * Moves the ProCamera2D camera by hand and manages the camera window, a rect whose x sits on the
 * positive side when the hero faces forward and on the mirrored negative side when he faces back.
 * Movement runs in each FixedUpdate, or in Update while the time scale is zero, and is skipped
 * while OrthographicZoom is zooming. Window slides requested by WindowFollowPlayer are carried out
 * in that same step. The class also owns camera targets, shake presets gated by the accessibility
 * shake setting, short zoom pulses, and switching between the main and additional cameras.
 * Initialize reads the hero and captures the window defaults, so it must run after injection.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.View.Components;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Core.Parallax;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Settings;
using Common;
using Infrastructure.Injection;
using Infrastructure.Interfaces;
using RSG;
using View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Daze;
using Zenject;
using CameraTarget = Com.LuisPedroFonseca.ProCamera2D.CameraTarget;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.MainCamera
{
  public class CameraController : ControllerBase, IInitializable
  {
    private const string SlightShakePresetName = "slightShake";
    
    private const string LightShakePresetName = "lightShake";
    private const string MediumShakePresetName = "mediumShake";
    private const string StrongShakePresetName = "strongShake";
    private const string SuperStrongShakePresetName = "superStrongShake";
    private const string UpShakeLightName = "upShakeLight";
    private const string DownShakeLightName = "downShakeLight";

    /// <summary>
    /// The defaults are captured once in Initialize. The three fields below hold the live values,
    /// which a smooth resize can replace until the next reset.
    /// </summary>
    private float _defaultBackwardWindowX;
    private float _defaultForwardWindowX;
    private float _defaultWindowY;

    private float _backwardWindowX;
    private float _forwardWindowX;
    private float _windowY;

    public ProCamera2D Camera;
    public Camera UICamera;
    public Camera AdditionalCamera;
    public OrthographicZoom OrthographicZoom;

    public ProCamera2DCameraWindow Window;
    public ProCamera2DGeometryBoundaries Boundaries;
    public ParallaxGrip ParallaxGrip;
    public AudioListener MainAudioListener;
    public AudioListener AdditionalAudioListener;

    public float DefaultOrthographicSize { get; private set; }

    /// <summary>
    /// Destination of a window slide in progress; null when the window is not sliding.
    /// </summary>
    private Vector2? _movingWindowTo;

    private float _smoothness;

    private HeroController _hero;
    private LazyResolve<HeroController> _lazyHero;
    private ITime _time;
    private IDazePostEffectService _dazePostEffectService;
    private bool _windowMovementLocked;
    private LTDescr _windowSmoothResize;
    private ISettings _settings;

    /// <summary>
    /// Forward when the window is within 0.15 of the forward x or is sliding toward it; otherwise
    /// Back.
    /// </summary>
    public MoveDirection WindowDirection =>
      Math.Abs(Window.CameraWindowRect.x - _forwardWindowX) < 0.15f || _movingWindowTo?.x == _forwardWindowX
        ? MoveDirection.Forward
        : MoveDirection.Back;

    public Vector2 DefaultTargetOffset = new Vector2(0f, 0.66f);

    /// <summary>
    /// The additional camera is used whenever its game object is active, which matches
    /// SwitchToAdditional.
    /// </summary>
    public Camera ActiveCamera => AdditionalCamera.gameObject.activeSelf ? AdditionalCamera : Camera.GameCamera;

    [Inject]
    void Construct(ITime time, LazyResolve<HeroController> hero, IPostProcessServices postProcessServices, ISettings settings)
    {
      _lazyHero = hero;
      _time = time;
      _dazePostEffectService = postProcessServices.Daze;
      _settings = settings;
      _settings.Accessibility.CameraShakeSettings.Updated += OnCameraShakeSettingsUpdated;
    }

    public void Initialize()
    {
      _hero = _lazyHero.Value;
      
      _defaultForwardWindowX = Window.CameraWindowRect.x;
      // The backward x mirrors the forward x about zero, so a forward x of 0.2 gives a backward x
      // of -0.2.
      _defaultBackwardWindowX = -_defaultForwardWindowX;
      _defaultWindowY = Window.CameraWindowRect.y;

      DefaultOrthographicSize = Camera.GameCamera.orthographicSize;

      ResetWindowCoords();
      _smoothness = Camera.HorizontalFollowSmoothness;
      // Works together with the manual Camera.Move calls in MoveCamera.
      Camera.UseManualUpdateYieldAsFixed();
      ResetTargets();
    }

    public override void Update()
    {
      // Unity does not call FixedUpdate while the time scale is zero, so during a pause the camera
      // is moved from Update instead.
      if (UnityEngine.Time.timeScale == 0)
        MoveCamera(!OrthographicZoom.Zooming && HasTargets());
    }

    private void OnCameraShakeSettingsUpdated()
    {
      // Turning shake off in settings stops any constant shake at once.
      if (!_settings.Accessibility.CameraShakeSettings.Value)
        StopConstantShaking();
    }

    public void FixedUpdate() =>
      MoveCamera(!OrthographicZoom.Zooming && HasTargets());

    public void WindowFollowPlayer(MoveDirection direction)
    {
      // While a smooth resize runs, follow requests are ignored rather than queued.
      if (_windowMovementLocked) return;

      _movingWindowTo = direction.Is(MoveDirection.Forward)
        ? new Vector2(_forwardWindowX, _windowY)
        : new Vector2(_backwardWindowX, _windowY);
    }

    public void ResetCameraWindow(bool smoothly = false)
    {
      ResetWindowCoords();
      _windowMovementLocked = false;
      
      if (smoothly)
      {
        // A smooth reset starts a slide toward the side the hero faces, which MoveCamera then
        // carries out. The branch below sets the window at once instead.
        WindowFollowPlayer(_hero.TurnDirection > 0 ? MoveDirection.Forward : MoveDirection.Back);
        return;
      }

      _movingWindowTo = null;
      Window.CameraWindowRect = Window.CameraWindowRect
        .SetXY(_hero.TurnDirection > 0 ? _defaultForwardWindowX : _defaultBackwardWindowX, _defaultWindowY);
    }

    public void ResetCameraWindow(MoveDirection direction)
    {
      ResetWindowCoords();
      _movingWindowTo = null;
      Window.CameraWindowRect = Window.CameraWindowRect
        .SetXY(direction.Is(MoveDirection.Forward) ? _defaultForwardWindowX : _defaultBackwardWindowX, _defaultWindowY);
    }

    public void ResizeWindowSmoothly(Vector2 newSize, float duration = 0.5f)
    {
      _movingWindowTo = null;
      // The lock stops both WindowFollowPlayer and MoveCamera from moving the window while the
      // tween runs.
      _windowMovementLocked = true;

      _windowSmoothResize = LeanTween
        .value(gameObject, SetWindowXY, Window.CameraWindowRect.XY(), newSize, duration)
        .setOnComplete(() =>
        {
          // Makes the new size the live window values, so later follow requests slide between its
          // positive and negative x. For example, a new size of (0.3, 0.1) gives forward 0.3,
          // backward -0.3 and y 0.1.
          SetNewWindowSize(newSize);
          _windowMovementLocked = false;
          _windowSmoothResize = null;
        });
    }

    public void CancelSmoothWindowResize()
    {
      if (_windowSmoothResize != null)
        LeanTween.cancel(_windowSmoothResize.uniqueId);
      _windowSmoothResize = null;
    }

    public void Target(Transform target)
    {
      // Every existing target is dropped before the new one is added, so the camera follows only
      // this transform.
      Camera.RemoveAllCameraTargets(0);
      Camera.AddCameraTarget(target, 1, 1, 0, DefaultTargetOffset.X(Window.CameraWindowRect.x));
    }
    
    

    public void Target(Transform target, Vector2 offset)
    {
      Camera.RemoveAllCameraTargets(0);
      Camera.AddCameraTarget(target, 1, 1, 0, offset + DefaultTargetOffset.X(Window.CameraWindowRect.x));
    }
    

    public void ResetTargets(bool smoothly = false)
    {
      // The early return also skips the window reset, so a camera that already targets only the
      // hero keeps its window.
      if (AlreadyTargetsOnlyHero()) return;
      
      // The hero is added before the others are removed, so the target list is never empty between
      // the two steps.
      Camera.AddCameraTarget(_hero.transform, 1, 1, 0, DefaultTargetOffset);
      Camera.CameraTargets.RemoveAll(x => x.TargetTransform != _hero.transform);

      bool AlreadyTargetsOnlyHero() =>
        Camera.CameraTargets.Count == 1 && Camera.CameraTargets[0].TargetTransform == _hero.transform;
      
      ResetCameraWindow(smoothly);
    }

    public void ZoomToTarget(Transform target) =>
      OrthographicZoom.ZoomToTarget(target);

    public void ZoomOut() =>
      OrthographicZoom.ZoomOut();

    public void Shake()
    {
      // Each shake plays a named preset and does nothing when camera shake is turned off in the
      // accessibility settings.
      if (_settings.Accessibility.CameraShakeSettings.Value)
        ProCamera2DShake.Instance.Shake(MediumShakePresetName);
    }

    public void StrongShake()
    {
      if (_settings.Accessibility.CameraShakeSettings.Value)
        ProCamera2DShake.Instance.Shake(StrongShakePresetName);
    }

    public void SuperStrongShake()
    {
      if (_settings.Accessibility.CameraShakeSettings.Value)
        ProCamera2DShake.Instance.Shake(SuperStrongShakePresetName);
    }

    public void LightShake()
    {
      if (_settings.Accessibility.CameraShakeSettings.Value)
        ProCamera2DShake.Instance.Shake(SlightShakePresetName);
    }

    public void UpShakeLight()
    {
      // Skipped while the hero walks or the window slides or resizes. Otherwise the camera's local
      // position is punched 0.05 units down over 0.15 seconds, with vibrato 10 and elasticity 1.
      if (UpDownShakesNotAllowed()) return;

      if (_settings.Accessibility.CameraShakeSettings.Value)
        DOTween.Punch(() => Camera.transform.localPosition, v => Camera.transform.localPosition = v, new Vector3(0, -0.05f, 0), 0.15f, 10, 1f);
    }

    public void DownShakeLight()
    {
      if (UpDownShakesNotAllowed()) return;

      if (_settings.Accessibility.CameraShakeSettings.Value)
        DOTween.Punch(() => Camera.transform.localPosition, v => Camera.transform.localPosition = v, new Vector3(0, 0.05f, 0), 0.15f, 10, 1f);
    }

    public void LongZoomSlightShake()
    {
      // The zoom pulse runs whatever the shake setting is; only the shake is gated.
      LongZoom();

      if (_settings.Accessibility.CameraShakeSettings.Value)
        ProCamera2DShake.Instance.Shake(SlightShakePresetName);
    }

    public void StartToShakeConstantly(string presetName)
    {
      if (_settings.Accessibility.CameraShakeSettings.Value)
        ProCamera2DShake.Instance.ConstantShake(presetName);
    }

    public void StopConstantShaking()
    {
      // The check for an existing shake instance means a call with none, such as one from the
      // settings handler, does nothing.
      if (ProCamera2DShake.Exists) ProCamera2DShake.Instance.StopConstantShaking(0.3f);
    }

    private bool UpDownShakesNotAllowed() =>
      _hero.Conductor.IsWalking || _movingWindowTo.HasValue || _windowSmoothResize != null;

    private void ResetWindowCoords()
    {
      _forwardWindowX = _defaultForwardWindowX;
      _backwardWindowX = _defaultBackwardWindowX;
      _windowY = _defaultWindowY;
    }

    private void SetNewWindowSize(Vector2 newSize)
    {
      _forwardWindowX = newSize.x;
      _backwardWindowX = -_forwardWindowX;
      _windowY = newSize.y;
    }

    public void WarpToHero()
    {
      // Follow smoothness drops to zero and the window snaps into place, then the stored
      // smoothness is restored after 0.1 seconds.
      PrepareForInstantWarp();
      Delay.For(0.1f, RestoreAfterInstantWarp);
    }

    public void SwitchToMain()
    {
      // Exactly one audio listener stays enabled, and the UI camera follows whichever camera is
      // active.
      AdditionalCamera.gameObject.SetActive(false);
      UICamera.GetComponent<Follow>().ToFollow = Camera.transform;
      Camera.enabled = true;
      AdditionalAudioListener.enabled = false;
      MainAudioListener.enabled = true;
    }

    public void SwitchToAdditional()
    {
      AdditionalCamera.gameObject.SetActive(true);
      UICamera.GetComponent<Follow>().ToFollow = AdditionalCamera.transform;
      Camera.enabled = false;
      MainAudioListener.enabled = false;
      AdditionalAudioListener.enabled = true;
    }

    public void AddDaze(float dazeLength) =>
      _dazePostEffectService.StartEffect(dazeLength);

    public void RemoveDaze() =>
      _dazePostEffectService.StopEffect();

    public void EnableUiCamera() =>
      UICamera.enabled = true;

    public void DisableUiCamera() =>
      UICamera.enabled = false;

    public void PrepareForInstantWarp()
    {
      Camera.HorizontalFollowSmoothness = 0f;
      ResetCameraWindow();
    }

    private void RestoreAfterInstantWarp()
    {
      Camera.HorizontalFollowSmoothness = _smoothness;
    }

    private void MoveCamera(bool when)
    {
      if (!when)
        return;

      Camera.Move(_time.FixedDeltaTime);

      // The window slides only when the hero is a target, a destination is set and no resize holds
      // the lock.
      if (TargetingHero() && _movingWindowTo.HasValue && !_windowMovementLocked)
        MoveWindowTo(_movingWindowTo.Value);
    }

    private bool HasTargets() => Camera.CameraTargets.Count > 0;

    private bool TargetingHero() => Camera.GetCameraTarget(_hero?.transform) != null;

    private void MoveWindowTo(Vector2 to)
    {
      // Each step covers 2 × DeltaTime of the remaining distance. With DeltaTime 0.02, the window
      // moves 4% of the way per call, easing out toward the destination.
      float newX = Mathf.Lerp(Window.CameraWindowRect.x, to.x, 2 * _time.DeltaTime);
      float newY = Mathf.Lerp(Window.CameraWindowRect.y, to.y, 2 * _time.DeltaTime);
      SetWindowXY(new Vector2(newX, newY));

      // The slide ends within 0.1 on x and 0.01 on y, and the window is left there rather than
      // snapped to the exact destination.
      if (Math.Abs(newX - to.x) < 0.1f && Math.Abs(newY - to.y) < 0.01f)
        _movingWindowTo = null;
    }

    private void SetWindowX(float newX) =>
      Window.CameraWindowRect = Window.CameraWindowRect.X(newX);

    private void SetWindowXY(Vector2 newSize) =>
      Window.CameraWindowRect = Window.CameraWindowRect.SetXY(newSize);

    private IPromise SetWindowXSmoothly(float newX, float duration = 0.5f)
    {
      Promise smoothPromise = new Promise();

      LeanTween
        .value(gameObject, SetWindowX, Window.CameraWindowRect.x, newX, duration)
        .setOnComplete(() => smoothPromise.Resolve());

      return smoothPromise;
    }

    /// <summary>
    /// Dips to the zoom-in multiplier in 0.03 seconds and returns to the default in another 0.03.
    /// It then sets the multiplier to exactly the default.
    /// </summary>
    private void ZoomShake() =>
      ZoomFor(0.03f, OrthographicZoom.SizeZoomInMultiplier, LeanTweenType.linear)
        .Then(() => ZoomFor(0.03f, OrthographicZoom.SizeDefaultMultiplier, LeanTweenType.linear))
        .Done(() => OrthographicZoom.ResetSizeOnly());

    /// <summary>
    /// The same dip, but eased, with a one-second return to the default.
    /// </summary>
    private void LongZoom() =>
      ZoomFor(0.03f, OrthographicZoom.SizeZoomInMultiplier, LeanTweenType.easeOutQuint)
        .Then(() => ZoomFor(1f, OrthographicZoom.SizeDefaultMultiplier, LeanTweenType.easeInQuad))
        .Done(() => OrthographicZoom.ResetSizeOnly());

    /// <summary>
    /// Each tween starts from the current multiplier, and the promise resolves
    /// when it completes.
    /// </summary>
    private IPromise ZoomFor(float duration, float to, LeanTweenType ease = LeanTweenType.linear)
    {
      Promise promise = new Promise();

      LeanTween
        .value(gameObject, AddOrthographicZoom, OrthographicZoom.OrthSizeMultiplier, to, duration)
        .setEase(ease)
        .setOnComplete(() => promise.Resolve());

      return promise;
    }

    /// <summary>
    /// OrthographicZoom applies the multiplier to the camera size on its next Update.
    /// </summary>
    private void AddOrthographicZoom(float value) =>
      OrthographicZoom.OrthSizeMultiplier = value;
  }
}
