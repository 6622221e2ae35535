/*
 * Reference-counted loading screen: each Show raises a counter and each Hide lowers it, and
 * LateUpdate starts a fade-out once the counter is zero or below. A Show during a fade stops it
 * and restores full opacity. Because the counter starts at zero, the curtain fades on its first
 * LateUpdate unless Show came first.
 */
using System.Collections;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Controllers
{
  public class LoadingCurtain : MonoBehaviour
  {
    public GameObject Curtain;

    private int _loadingsCount;

    public Image BgImage;
    public Image LoadIcon;
    public Sprite Default;
    private LTDescr _bgTween;

    /// <summary>
    /// Stays true after a finished fade, so LateUpdate starts no new fade until Show clears it.
    /// </summary>
    private bool _isHiding;
    private Coroutine _hidingCoroutine;

    public bool ActiveCurtain => _loadingsCount > 0;


    public void Show(Sprite sprite)
    {
      if (_hidingCoroutine != null)
      {
        StopCoroutine(_hidingCoroutine);
        _hidingCoroutine = null;
      }
      BgImage.Alpha(1);
      LoadIcon.Alpha(1);

      SetBg(sprite);

      _loadingsCount++;
      _isHiding = false;

      Curtain.SetActive(true);
    }
        
    public void ShowDefault() => 
      Show(null);

    public void Hide()
    {
      if(_bgTween != null)
        LeanTween.cancel(_bgTween.id);
      
      _loadingsCount--;
    }

    private void SetBg(Sprite sprite)
    {
      if (sprite == null)
      {
        BgImage.sprite = Default;
        return;
      }

      BgImage.sprite = sprite;
    }

    private void LateUpdate()
    {
      if (_isHiding)
        return;

      if (_loadingsCount <= 0)
      {
        _hidingCoroutine = StartCoroutine(FadeOutLoadingCurtain());
        _isHiding = true;
      }
    }

    private IEnumerator FadeOutLoadingCurtain()
    {
      const float duration = 4.0f;

      // Unscaled real time, so the fade still advances when Time.timeScale is zero.
      float startTime = Time.realtimeSinceStartup;

      while (Time.realtimeSinceStartup - startTime < duration)
      {
        float t = (Time.realtimeSinceStartup - startTime) / duration;
        float easedT = CustomEase(t);
        float alpha = Mathf.Lerp(1f, 0f, easedT);
        BgImage.Alpha(alpha);
        LoadIcon.Alpha(alpha);
        yield return null;
      }

      BgImage.Alpha(0);
      LoadIcon.Alpha(0);
      Curtain.SetActive(false);
    }

    private float EaseOutQuad(float t) =>
      1 - (1 - t) * (1 - t);

    /// <summary>
    /// Example: at 2.6 s of 4 s, t = 0.65, adjustedT = 0.35 / 0.7 = 0.5 and the result is 0.75, so
    /// the alpha is 0.25.
    /// </summary>
    private float CustomEase(float t)
    {
      const float initialPeriod = 0.3f; // Initial 30% of time has no change
      
      // Hold at 0 for the first 30%
      if (t < initialPeriod)
        return 0f;

      // Map the remaining 70% to a 0 to 1 range
      float adjustedT = (t - initialPeriod) / (1 - initialPeriod);

      // Use an ease-out quad
      return 1 - (1 - adjustedT) * (1 - adjustedT);
    }
  }
}
