/*
 * Controls a radial blur render feature: a centre in normalised screen coordinates, plus zoom,
 * rotation, sample count and strength pushed each frame while Active. A mask texture is chosen by
 * MaskMode. PlayPositionScreen enables the Animator and fires its Play trigger. ShowAt instead
 * disables the animator and sets the values directly.
 */
using UnityEngine;
using Assets.View.TechArt.PostProcessing;

namespace View.TechArt.PostProcessing.Blur {
  public class RadialBlurPostEffectService : MonoBehaviour, IRadialBlurPostEffectService {
    public BlitRenderFeature BlurRenderFeature;
    private Animator _animator;
    public float BlurValue = 0;
    public float ZoomValue = 0f;
    public float RotateValue = 0f;
    public float CountValue = 10;
    public bool Active = false;
    public PostFxMaskMode MaskMode;

    private PostFxMaskMode _oldMaskMode;
    public Texture DefaultZoneMask;

    private Material Material => BlurRenderFeature.Material;

    private void Awake() {
      if (DefaultZoneMask == null) {
        // When no zone mask is assigned, whatever texture the material already holds becomes the
        // zone mask.
        DefaultZoneMask = Material.GetTexture(MaskProperty);
      }

      RefreshMask();
    }

    private static readonly int Value = Shader.PropertyToID("_Value");
    private static readonly int Center = Shader.PropertyToID("_Center");
    private static readonly int Zoom = Shader.PropertyToID("_Zoom");
    private static readonly int Rotate = Shader.PropertyToID("_Rotate");
    private static readonly int Count = Shader.PropertyToID("_Count");
    private static readonly int Play = Animator.StringToHash("Play");
    private static readonly int MaskProperty = Shader.PropertyToID("_BlurMask");

    private void OnEnable() {
      // The animator is fetched in OnEnable, so both play paths need the component to have been
      // enabled first.
      _animator = GetComponent<Animator>();
    }

    public void PlayAtWorldPosition(Vector2 pos) {
      PlayPositionScreen(Camera.main.WorldToScreenPoint(pos));
    }

    /// <summary>
    /// The feature is switched on here without setting Active, and the next Update sets it to
    /// Active again.
    /// </summary>
    public void PlayPositionScreen(Vector2 pos) {
      UpdateMaterialPosition(pos);
      BlurRenderFeature.SetActive(true);
      _animator.enabled = true;
      _animator.SetTrigger(Play);
    }

    public void ShowAt(float blurValue, float zoomValue, Vector2 worldPosition) {
      Vector2 screenPos = Camera.main.WorldToScreenPoint(worldPosition);
      UpdateMaterialPosition(screenPos);
      _animator.enabled = false;
      Active = true;
      BlurValue = blurValue;
      ZoomValue = zoomValue;
    }

    public void SetEffectActive(bool active) {
      Active = active;
      // Turning the effect on or off also recentres the blur on the middle of the screen.
      Material.SetVector(Center, new Vector4(0.5f, 0.5f));
    }

    public void UpdateMaterialPosition(Vector2 pos) {
      // Pixels become fractions of the screen: (960, 540) on a 1920x1080 screen gives (0.5, 0.5).
      Material.SetVector(Center, new Vector4(pos.x / Screen.width, pos.y / Screen.height, 0, 0));
    }

    private void Update() {
      BlurRenderFeature.SetActive(Active);

      if (!Active) {
        return;
      }
      
      Material.SetFloat(Zoom, ZoomValue);
      Material.SetFloat(Rotate, RotateValue);
      Material.SetFloat(Count, CountValue);
      Material.SetFloat(Value, BlurValue);

      UpdateMaskMode();
    }

    private void UpdateMaskMode() {
      // The mask is only rewritten when the mode differs from the last applied one, and only while
      // Active.
      if (MaskMode == _oldMaskMode) {
        return;
      }

      RefreshMask();
      _oldMaskMode = MaskMode;
    }

    private void RefreshMask() {
      switch (MaskMode) {
        case PostFxMaskMode.Zone:
          SetZoneMask();
          break;
        case PostFxMaskMode.FullScreen:
          SetFullScreenMask();
          break;
        // Any other mode falls back to the zone mask.
        default:
          SetZoneMask();
          break;
      }
    }

    private void SetFullScreenMask() {
      // A white mask lets the blur act over the whole screen.
      Material.SetTexture(MaskProperty, Texture2D.whiteTexture);
    }

    private void SetZoneMask() {
      Material.SetTexture(MaskProperty, DefaultZoneMask);
    }
  }
}
