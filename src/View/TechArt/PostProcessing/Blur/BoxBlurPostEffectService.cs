/*
 * Feeds blur settings to a blit render feature's material every frame while Active, and can freeze
 * the background. When EnableScreenshotMode turns on, the main camera is rendered once into a
 * texture that the shader uses under the SCREENSHOT keyword. When it turns off, that texture is
 * destroyed and the keyword cleared. Update also sets the feature's state to match Active, and
 * these mode changes are only acted on while Active. FullyBuilt is invoked once the screenshot is
 * in place.
 */
using System;
using System.Collections;
using UnityEngine;
using Assets.View.TechArt.PostProcessing;

namespace View.TechArt.PostProcessing.Blur {
  public class BoxBlurPostEffectService : MonoBehaviour, IBoxBlurPostEffectService {
    public BlitRenderFeature BlurRenderFeature;

    private static readonly int ScreenshotId = Shader.PropertyToID("_Screenshot");
    private static readonly int ScreenshotLerpId = Shader.PropertyToID("_ScreenshotLerp");
    private static readonly int ScreenshotStId = Shader.PropertyToID("_ScreenshotST");
    private static readonly int BlurSizeId = Shader.PropertyToID("_BlurSize");
    private static readonly int BlurCountId = Shader.PropertyToID("_BlurCount");

    public bool EnableScreenshotMode;
    public float ScreenshotLerp;
    public Vector4 ScreenshotSt;
    public float BlurSize;
    public float BlurCount;
    public bool Active;
    public Action FullyBuilt;

    private Texture2D _screenshot;
    private bool _screenshotModeEnabled;

    private Material Material => BlurRenderFeature.Material;

    public void PlayAtPositionWorld(Vector2 pos) {
      PlayPositionScreen(Camera.main.WorldToScreenPoint(pos));
    }

    /// <summary>
    /// The position is not used; this only turns the effect on.
    /// </summary>
    public void PlayPositionScreen(Vector2 pos) {
      Active = true;
      BlurRenderFeature.SetActive(true);
    }

    public void SetEffectActive(bool active) {
      Active = active;
    }

    /// <summary>
    /// The capture waits one frame. Blur size and lerp are zeroed before the camera renders, then
    /// restored from the fields once the texture is set.
    /// </summary>
    private IEnumerator TakeScreenshot() {
      yield return null;
      Material.SetFloat(ScreenshotLerpId, 0);
      Material.SetFloat(BlurSizeId, 0);
      int width = Screen.width;
      int height = Screen.height;
      Camera screenshotCamera = Camera.main;
      // Sized to the current screen with a 24-bit depth buffer; the screenshot is RGB24 without
      // mipmaps.
      RenderTexture cameraTargetTexture = new RenderTexture(width, height, 24);
      screenshotCamera.targetTexture = cameraTargetTexture;
      _screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
      screenshotCamera.Render();
      // ReadPixels reads from the active RenderTexture, so it is set first. Both it and the camera
      // target are cleared afterwards so rendering returns to the screen.
      RenderTexture.active = cameraTargetTexture;
      _screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
      screenshotCamera.targetTexture = null;
      RenderTexture.active = null;
      Destroy(cameraTargetTexture);
      _screenshot.Apply();

      Material.SetTexture(ScreenshotId, _screenshot);
      Material.EnableKeyword("SCREENSHOT");
      Material.SetFloat(ScreenshotLerpId, ScreenshotLerp);
      Material.SetFloat(BlurSizeId, BlurSize);
      Material.SetFloat(BlurCountId, BlurCount);
      FullyBuilt?.Invoke();
    }

    public void DiscardScreenshot() {
      // blackTexture is a shared built-in texture, so only a screenshot this component created is
      // destroyed.
      if (_screenshot != null && _screenshot != Texture2D.blackTexture) {
        Destroy(_screenshot);
      }
      _screenshot = Texture2D.blackTexture;
      Material.SetTexture(ScreenshotId, _screenshot);
      Material.DisableKeyword("SCREENSHOT");
      _screenshotModeEnabled = false;
    }

    private void Update() {
      BlurRenderFeature.SetActive(Active);

      if (!Active) {
        return;
      }

      // The flag is set straight away so the coroutine starts once, even though the capture lands
      // a frame later.
      if (EnableScreenshotMode && !_screenshotModeEnabled) {
        StartCoroutine(TakeScreenshot());
        _screenshotModeEnabled = true;
      }

      if (!EnableScreenshotMode && _screenshotModeEnabled) {
        DiscardScreenshot();
      }

      Material.SetFloat(ScreenshotLerpId, ScreenshotLerp);
      Material.SetVector(ScreenshotStId, ScreenshotSt);
      Material.SetFloat(BlurSizeId, BlurSize);
      Material.SetFloat(BlurCountId, BlurCount);
    }
  }
}
