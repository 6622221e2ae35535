/*
 * Shows one line of text through a typewriter text player and returns a promise that resolves with
 * Shown or Skipped once the text has faded back out. Show sets the colour, the animator speed and
 * the typewriter delays from speedScale, then waits for the player's text-shown event and a hold
 * time, racing that against Skip. Whichever finishes first clears the "showing" animator bool and
 * waits for the "invisible" state, then restores the speed and image. The hold and the wait run on
 * a timer ticked from Update, and Awake must run before Show.
 */
using CodeBase.Settings;
using Febucci.UI;
using I2.Loc;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace View.SceneText {
  public class SceneText : MonoBehaviour {
    public TextAnimatorPlayer Player;
    public Animator Animator;
    public SceneTextUnderlay SceneTextUnderlay;
    public UnityEngine.UI.Image Image;
    /// <summary>
    /// The three default delays are read once in Awake, so ScaleWaitTime always divides these
    /// originals and repeated shows do not compound: a default of 0.04 shown at speed 2 becomes
    /// 0.02 every time.
    /// </summary>
    private float _defaultWaitForNormalChars;
    private float _defaultWaitMiddle;
    private float _defaultWaitLong;
    private static readonly int ShowingTextPar = Animator.StringToHash("showing");

    /// <summary>
    /// Replaced on every Show and resolved by OnTextShowed when the player reports the text fully
    /// shown.
    /// </summary>
    private RSG.Promise _showTextPromise;
    /// <summary>
    /// Resolved with Skipped by Skip; it stays null until the first Show, which makes
    /// AlreadySkipped report true before any text is shown.
    /// </summary>
    private RSG.Promise<SceneTextStatus> _skipAnimationPromise;
    private readonly PromiseTimer _timer = new PromiseTimer();
    private ISettings _settings;
    /// <summary>
    /// Recorded in Awake so CheckShakeSettings can return to it after setting the multiplier to 0.
    /// </summary>
    private float _initialEffectIntensity;

    public RectTransform RectTransform { get; private set; }
    public TextMeshProUGUI Text { get; private set; }
    public Localize Localize { get; private set; }
    public Canvas Canvas { get; private set; }

    [Inject]
    private void Construct(ISettings settings) {
      _settings = settings;
    }

    private void Awake() {
      SaveDefaultWaitTime();
      RectTransform = transform as RectTransform;
      Text = Player.GetComponent<TextMeshProUGUI>();
      Localize = Player.GetComponent<Localize>();
      Canvas = GetComponent<Canvas>();
      // The listener resolves whichever show promise is current, so it must exist before the
      // player finishes the text.
      Player.onTextShowed.AddListener(OnTextShowed);
      Player.textAnimator.BuildTagsDatabase();
      _initialEffectIntensity = Player.textAnimator.EffectIntensityMultiplier;
    }

    private void Update() {
      _timer.Update(Time.deltaTime);
    }

    public IPromise<SceneTextStatus> Show(string text, Color color, float speedScale, float unscaledHoldTime,
      bool useTypewriter = true,
      string term = "-",
      Sprite sprite = null,
      Vector2 spritePosition = new Vector2()) {
      CheckShakeSettings();
      _showTextPromise = new RSG.Promise();
      _skipAnimationPromise = new RSG.Promise<SceneTextStatus>();
      Text.color = color;
      // speedScale must be positive because it divides the hold time and the typewriter delays.
      // The animator speed is clamped to 1..100, so 0.5 leaves the animation at normal speed while
      // the delays double.
      SetAnimatorSpeed(speedScale);
      Animator.SetBool(ShowingTextPar, true);
      ScaleWaitTime(speedScale);
      Player.useTypeWriter = useTypewriter;
      if (Localize != null) {
        Localize.Term = term;
      } else {
        Debug.LogError("iLocalize is empty");
      }

      if (Image) {
        Image.sprite = sprite;
        Image.rectTransform.localPosition = spritePosition;
      }

      Player.ShowText(text);
      var hold = _showTextPromise
        .Then(() => _timer.WaitFor(unscaledHoldTime / speedScale))
        .Then(() => Promise<SceneTextStatus>.Resolved(SceneTextStatus.Shown));
      // Race settles on whichever promise resolves first. The later one no longer changes the
      // returned status.
      return Promise<SceneTextStatus>.Race(hold, _skipAnimationPromise)
        .Then<SceneTextStatus>((SceneTextStatus status) => {
          var promise = new Promise<SceneTextStatus>();
          Animator.SetBool(ShowingTextPar, false);
          // The timer polls this predicate on each Update until layer 0 is in the state named
          // "invisible". Only then are the speed and image reset and the status passed on.
          _timer.WaitUntil(t => AnimatorInInvisibleState())
            .Then(ResetAnimatorSpeed)
            .Then(ResetImage)
            .Done(() => promise.Resolve(status));
          return promise;
        });
    }

    private void ResetImage() {
      if (Image) {
        Image.sprite = null;
      }
    }

    private void CheckShakeSettings() {
      // With the shake setting off the multiplier becomes 0. With it on, the value captured in
      // Awake is restored.
      var intensity = _settings.Accessibility.TextShakeSettings.Value ? _initialEffectIntensity : 0;
      Player.textAnimator.EffectIntensityMultiplier = intensity;
    }

    public void Skip() {
      if (AlreadySkipped()) {
        return;
      }

      _skipAnimationPromise.Resolve(SceneTextStatus.Skipped);
    }

    public bool TrySkipTypewriter() {
      // Returns false without doing anything when no Show has happened, the text was already
      // skipped, the typewriter is off, or every letter is already visible.
      if (AlreadySkipped() || !Player.useTypeWriter || Player.textAnimator.allLettersShown) {
        return false;
      }

      Player.SkipTypewriter();
      return true;
    }

    private void SetAnimatorSpeed(float speed) {
      Animator.speed = Mathf.Clamp(speed, 1, 100);
    }

    private void ResetAnimatorSpeed() {
      Animator.speed = 1;
    }

    private bool AlreadySkipped() => _skipAnimationPromise == null || _skipAnimationPromise.CurState == PromiseState.Resolved;

    private bool AnimatorInInvisibleState() => Animator.GetCurrentAnimatorStateInfo(0).IsName("invisible");

    private void SaveDefaultWaitTime() {
      _defaultWaitForNormalChars = Player.waitForNormalChars;
      _defaultWaitMiddle = Player.waitMiddle;
      _defaultWaitLong = Player.waitLong;
    }

    private void ScaleWaitTime(float scale) {
      Player.waitForNormalChars = _defaultWaitForNormalChars / scale;
      Player.waitMiddle = _defaultWaitMiddle / scale;
      Player.waitLong = _defaultWaitLong / scale;
    }

    private void OnTextShowed() {
      _showTextPromise.Resolve();
    }
  }
}
