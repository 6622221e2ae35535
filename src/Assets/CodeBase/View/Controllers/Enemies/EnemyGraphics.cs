/*
 * Drives an enemy sprite's look: its colour tint, a short damage flash, the attack-telegraph and
 * interactable outlines, hiding by alpha, and the sorting order used to rank it against other
 * renderers. OnAwake finds the renderer, wraps its material in outline and glow helpers, picks the
 * default colour and reads the ancestor sorting group's order. OnStart then applies the monster's
 * forced scale and resolves Initialized. Three colours interact: _baseColor is what UnlockColor
 * restores, _currentDefaultColor is what resets and flashes end on, and _stashedColor holds the
 * real colour while the sprite is hidden.
 */
using System.Collections;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Abstract;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using CodeBase.View.Controllers.NailedActorPoints;
using RSG;
using UnityEngine;
using View.TechArt;
using Math = System.Math;

namespace Assets.CodeBase.View.Controllers.Enemies {
  public class EnemyGraphics : EnemyDependant, IAppearance {
    public static readonly Color32 DmgOverlayColor = new(255, 150, 150, 255);
    public static readonly Color AttackTelegraphColor = new(1, .1f, .05f, 1);
    public static readonly Color InteractableOutlineColor = new(.9f, .9f, .9f, 1);
    public SpriteRenderer SrEnemy;
    [SerializeField] private FxConfigContainer _fxConfig;
    public int GroupOrder;

    public FxConfigContainer FxConfig => _fxConfig;
    public int Order => CalculateActualOrder();

    public int RendererOrder {
      get => SrEnemy?.sortingOrder ?? 0;
      set {
        if (SrEnemy != null) {
          SrEnemy.sortingOrder = value;
        }
      }
    }

    public string SortingLayer {
      get => SrEnemy?.sortingLayerName;
      set {
        if (SrEnemy != null) {
          SrEnemy.sortingLayerName = value;
        }
      }
    }

    public Sprite ActiveSprite => SrEnemy?.sprite;
    public float Scale => Monster.ForcedScale ?? 1;

    /// <summary>
    /// The hitbox bounds size times 100 is preferred; without a hitbox the sprite rect size is
    /// used, and Vector2.zero when neither exists.
    /// </summary>
    public Vector2 UnscaledSize =>
      (Parent.HitDetector?.Hitbox?.bounds.size * 100)
      ?? ((Vector3?)ActiveSprite?.rect.size)
      ?? Vector2.zero;

    public bool DamageValuesHidden => Parent.HideDamageValues;
    public bool EffectMessagesHidden => Parent.HideEffectMessages;
    public bool EffectFxHidden => NoEffectFx;

    public Vector3 Bottom {
      get {
        Vector3 pos = transform.position;
        var facingMultiplier = -1;
        // Half the hitbox height, else half the sprite rect height, else 0, taken downward because
        // the multiplier is fixed at -1; e.g. position y 3 with extents 0.5 gives y 2.5.
        var extents = Parent.HitDetector?.Hitbox?.bounds.extents.y ?? ActiveSprite?.rect.size.y / 2 ?? 0;
        return pos.AddY(facingMultiplier * extents);
      }
    }

    public void SetForcedAnimationSpeed(float? speed) => Conductor.SetSpeedOverride(speed);
    /// <summary>
    /// 1 when the world x scale is positive, -1 when mirrored, 0 at zero scale.
    /// </summary>
    public int TurnDirection => Math.Sign(transform.lossyScale.x);

    public bool LeaveColor;
    public bool NoEffectFx;
    public Promise Initialized;
    private Color _baseColor = Color.white;
    private Color _currentDefaultColor = Color.white;
    private Color _stashedColor;
    private bool _colorLocked;
    private bool _telegraphingAttack;
    private MaterialOutline _materialOutline;
    private MaterialInverseGrayGlow _materialInverseGrayGlow;

    protected override void OnAwake() {
      base.OnAwake();
      Initialized = new Promise();
      if (SrEnemy == null) {
        SrEnemy = gameObject.GetComponentInChildren<SpriteRenderer>();
      }

      // Both helpers wrap the same material, so a SpriteRenderer must exist on this object or a
      // child by this point.
      _materialOutline = new MaterialOutline(SrEnemy.material);
      _materialInverseGrayGlow = new MaterialInverseGrayGlow(SrEnemy.material);
      // Without LeaveColor, base and default stay white, so the renderer's authored tint is
      // replaced by the reset below.
      if (LeaveColor) {
        _currentDefaultColor = SrEnemy.color;
        _baseColor = SrEnemy.color;
      }

      ResetToDefaultColor();
      AdjustGroupOrder();
    }

    protected override void OnStart() {
      base.OnStart();
      if (Monster.ForcedScale.HasValue) {
        SrEnemy.transform.Scale(Monster.ForcedScale.Value);
      }

      Initialized.Resolve();
    }

    protected override void OnDisabled() {
      base.OnDisabled();
      // Stopping the coroutines mid-flash or mid-telegraph would leave the sprite tinted or
      // _telegraphingAttack set; the reset restores the colour and clears the telegraph.
      StopAllCoroutines();
      if (_telegraphingAttack) {
        _materialOutline.Disable();
        _telegraphingAttack = false;
      }
      ResetToDefaultColor();
    }

    public void DrawDamageOverlay() {
      // A sprite hidden by zero alpha keeps its stash and gets no flash. Otherwise the current
      // colour is stashed even when no flash starts.
      if (SrEnemy != null && SrEnemy.color.a <= 0f) {
        return;
      }

      _stashedColor = SrEnemy?.color ?? Color.white;
      if (SrEnemy != null && SrEnemy.enabled && gameObject.activeInHierarchy) {
        StartCoroutine(DoDrawDmgOverlay());
      }
    }

    public void TelegraphAttack(System.Action callback) => StartCoroutine(DoTelegraphAttack(callback));

    public void SetDisabledAnimation(bool disabled) => Parent.Conductor.SetDisabled(disabled);

    public Transform NailedFxParent() => Parent.NailedTransform;

    /// <summary>
    /// While the sprite is hidden, the colour goes to the stash so that Show applies it later,
    /// instead of making the sprite visible now.
    /// </summary>
    public void SetColor(Color color) {
      if (SrEnemy == null) {
        return;
      }

      if (SrEnemy.color.a <= 0f) {
        _stashedColor = color;
        return;
      }

      SrEnemy.color = color;
    }

    public void ResetToDefaultColor() {
      if (SrEnemy) {
        SrEnemy.color = _currentDefaultColor;
      }
    }

    /// <summary>
    /// Only the first lock takes effect until UnlockColor runs. The colour is painted at once and
    /// becomes what resets and damage flashes return to.
    /// </summary>
    public void TryLockColor(Color color) {
      if (_colorLocked) {
        return;
      }

      _currentDefaultColor = color;
      ResetToDefaultColor();
      _colorLocked = true;
    }

    /// <summary>
    /// This does not repaint: the sprite keeps the locked colour until the next reset or the end of
    /// a flash.
    /// </summary>
    public void UnlockColor() {
      _colorLocked = false;
      _currentDefaultColor = _baseColor;
    }

    /// <summary>
    /// Keeps the RGB channels and zeroes the alpha, so Show can restore the exact colour.
    /// </summary>
    public void Hide() {
      _stashedColor = SrEnemy.color;
      SrEnemy.color = new Color(
        _stashedColor.r, _stashedColor.g, _stashedColor.b, 0
      );
    }

    public void Show() {
      // Without a prior Hide, this applies whatever the stash holds: white, or a colour stored by
      // DrawDamageOverlay or SetColor.
      SrEnemy.color = _stashedColor;
      _stashedColor = Color.white;
    }

    /// <summary>
    /// Layer value times 1000, plus renderer order, plus group order; e.g. layer value 2,
    /// sortingOrder 5 and GroupOrder 10 give 2015. With no renderer, only GroupOrder counts.
    /// </summary>
    private int CalculateActualOrder()
      => ((SrEnemy != null ? SrEnemy.sortingOrder + UnityEngine.SortingLayer.GetLayerValueFromID(SrEnemy.sortingLayerID) * 1000 : 0))
         + GroupOrder;

    private void AdjustGroupOrder() {
      // Zero when neither this object nor any ancestor has a SortingGroup.
      GroupOrder = GetComponentInParent<UnityEngine.Rendering.SortingGroup>()?.sortingOrder ?? 0;
    }

    /// <summary>
    /// The flash ends on _currentDefaultColor, not on the stashed colour, and is skipped entirely
    /// while a telegraph runs.
    /// </summary>
    private IEnumerator DoDrawDmgOverlay() {
      if (_telegraphingAttack) {
        yield break;
      }

      SrEnemy.color = DmgOverlayColor;
      yield return new WaitForSeconds(.1f);
      SrEnemy.color = _currentDefaultColor;
    }

    /// <summary>
    /// The callback fires only if the full 0.8 s elapses; OnDisabled stops this coroutine without
    /// invoking it.
    /// </summary>
    private IEnumerator DoTelegraphAttack(System.Action callback) {
      _telegraphingAttack = true;
      _materialOutline.Enable(AttackTelegraphColor);
      yield return new WaitForSeconds(.8f);
      _materialOutline.Disable();
      _telegraphingAttack = false;
      callback?.Invoke();
    }

    /// <summary>
    /// Uses the same outline as the telegraph, so toggling it during a telegraph changes that
    /// outline too.
    /// </summary>
    public void SetInteractableOutline(bool active) {
      if (!isActiveAndEnabled) {
        return;
      }

      if (active) {
        _materialOutline.Enable(InteractableOutlineColor);
      } else {
        _materialOutline.Disable();
      }
    }
  }
}
