/*
 * Drives one doll part: it passes walking, blocking and disabled flags to an Animator, and swaps
 * the clips behind the part's states by wrapping the base controller in a fresh
 * AnimatorOverrideController. Awake builds the part's state keys and captures the controller's
 * default clips and sprite, so OrResetIfNull can restore them later when no item is given. Before
 * each swap, the animation events on each state's base clip are copied onto the incoming clip. The
 * renderer's material also carries a hit-intensity value that PlayHitImpact pulses, and a flip
 * keyword that SetMaterialFlip toggles.
 */
using System;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation.Doll
{
  public class DollPartController : MonoBehaviour
  {
    private const string FlipXKeyword = "FLIPX";

    public string PartName;
    public DollPart Part;
    public Animator Animator;
    public SpriteRenderer SpriteRenderer;
    public SpriteFX Animation;

    /// <summary>
    /// Animator state keys, built in Awake as PartName plus a suffix. SetClips uses them to find
    /// each state's current clip by exact name and also as override keys, so the base clips must be
    /// named the same way.
    /// </summary>
    private string _idleStateKey;
    private string _walkingStateKey;
    private string _blockingStateKey;
    private string _blockingOutStateKey;
    private string _disablingStateKey;

    /// <summary>
    /// These clips and the sprite are found in Awake, before any override is applied, and
    /// OrResetIfNull swaps them back in.
    /// </summary>
    private AnimationClip _defaultIdle;
    private AnimationClip _defaultWalking;
    private AnimationClip _defaultBlocking;
    private AnimationClip _defaultBlockingOut;
    private AnimationClip _defaultDisabling;
    private Sprite _defaultSprite;

    private readonly int _walkingHash = Animator.StringToHash("walking");
    private readonly int _blockingHash = Animator.StringToHash("blocking");
    private readonly int _disabledHash = Animator.StringToHash("disabled");
    private readonly int _hitIntensityProperty = Shader.PropertyToID("_HitIntensity");

    public Action SpriteChanged;

    private void Awake()
    {
      if (Animator == null)
      {
        Animator = GetComponent<Animator>();
      }

      if (SpriteRenderer == null)
      {
        SpriteRenderer = GetComponentInChildren<SpriteRenderer>();
      }

      // PartName is overwritten here from Part, so any value set in the inspector does not survive
      // Awake.
      PartName = Part.ToString().LowercaseFristLetter();

      _idleStateKey = PartName + "_idle";
      _walkingStateKey = PartName + "_walking";
      _blockingStateKey = PartName + "_blocking";
      _blockingOutStateKey = PartName + "_blocking_out";
      _disablingStateKey = PartName + "_disabled";

      // Defaults are matched by name suffix only. The first matching clip in the controller's list
      // wins, and a missing match leaves the field null.
      _defaultIdle = FindAnimatorClip("_idle");
      _defaultWalking = FindAnimatorClip("_walking");
      _defaultBlocking = FindAnimatorClip("_blocking");
      _defaultBlockingOut = FindAnimatorClip("_blocking_out");
      _defaultDisabling = FindAnimatorClip("_disabled");

      _defaultSprite = SpriteRenderer?.sprite;
    }

    private void Start()
    {
      if (!SpriteRenderer) return;

      // The part starts with no hit flash, whatever value the material held before.
      SpriteRenderer.material.SetFloat(_hitIntensityProperty, 0);
    }

    private AnimationClip FindAnimatorClip(string clipTypeName) =>
      Animator.runtimeAnimatorController.animationClips.FirstOrDefault(clip => clip.name.EndsWith(clipTypeName));

    public void Idle() =>
      Animator.SetBool(_walkingHash, false);

    public void Walk() =>
      Animator.SetBool(_walkingHash, true);

    public void SetBlocking(bool blocking) =>
      Animator.SetBool(_blockingHash, blocking);

    public void SetDisabled(bool disabled) =>
      Animator.SetBool(_disabledHash, disabled);

    /// <summary>
    /// The speed is written only when it changes, so calling this every frame with the same speed
    /// does nothing.
    /// </summary>
    public void SetSpeed(float speed)
    {
      if (Animator.speed != speed)
      {
        Animator.speed = speed;
      }
    }

    /// <summary>
    /// A null set is ignored and leaves the current clips in place, unlike OrResetIfNull, which
    /// restores the defaults.
    /// </summary>
    public void SetClipSet(ClipSet clipSet)
    {
      if (clipSet == null)
      {
        return;
      }

      SetClips(clipSet.Idle, clipSet.Walking, clipSet.Blocking, clipSet.BlockingOut, clipSet.Disabling);
    }

    /// <summary>
    /// SpriteChanged subscribers run after the new sprite is assigned, including when OrResetIfNull
    /// restores the default sprite.
    /// </summary>
    public void SetSprite(Sprite sprite)
    {
      SpriteRenderer.sprite = sprite;
      SpriteChanged?.Invoke();
    }

    public void SetColor(Color color)
    {
      if (SpriteRenderer)
      {
        SpriteRenderer.color = color;
      }
    }

    public void SetMaterialFlip(bool flipped)
    {
      if (!SpriteRenderer) return;

      if (flipped)
      {
        SpriteRenderer.material.EnableKeyword(FlipXKeyword);
      }
      else
      {
        SpriteRenderer.material.DisableKeyword(FlipXKeyword);
      }
    }

    /// <summary>
    /// Ramps _HitIntensity from 0 to 1 over 0.1 s, then back to 0 over 0.3 s. Both tweens are tied
    /// to this GameObject.
    /// </summary>
    public void PlayHitImpact()
    {
      if (!SpriteRenderer) return;

      LeanTween
        .value(gameObject, delegate(float v)
        {
          SpriteRenderer.material.SetFloat(_hitIntensityProperty, v);
        }, 0, 1, 0.1f).setOnComplete(delegate()
        {
          LeanTween
            .value(gameObject, delegate(float v)
            {
              SpriteRenderer.material.SetFloat(_hitIntensityProperty, v);
            }, 1, 0, .3f);
        });
    }

    /// <summary>
    /// Does nothing when an item is present. With null, it stops and empties the SpriteFX
    /// animation, restores the sprite captured in Awake and rebinds the default clips.
    /// </summary>
    public void OrResetIfNull(Item item)
    {
      if (item != null) return;

      if (Animation)
      {
        Animation.Terminate(false, false);
        Animation.PlayOnAwake = false;
        Animation.OnSprites = Array.Empty<Sprite>();
      }

      SetSprite(_defaultSprite);

      SetClips(_defaultIdle, _defaultWalking, _defaultBlocking, _defaultBlockingOut, _defaultDisabling);
    }

    /// <summary>
    /// Replaces all five state clips in one step. Each call layers a new AnimatorOverrideController
    /// directly over the unwrapped base controller, so earlier overrides are discarded rather than
    /// stacked. Events are transferred first.
    /// </summary>
    private void SetClips(
      AnimationClip idle,
      AnimationClip walking,
      AnimationClip blocking,
      AnimationClip blockingOut,
      AnimationClip disabling
    )
    {
      RuntimeAnimatorController effectiveController = GetEffectiveController();

      // Cache off previous events from the existing clips
      void OverrideClipEventsToNew(string key, AnimationClip newClip)
      {
        // GetClip searches the base controller, so previousClip is the original clip for this
        // state, not the one bound by the last override.
        var previousClip = GetClip(effectiveController, key);
        if (previousClip != null)
        {
          if (newClip != null)
          {
            OverrideClipEvents(previousClip, newClip);
          }
          else
          {
            Debug.LogWarning("Previous clip is not null, but new clip is null.");
          }
        }
      }

      OverrideClipEventsToNew(_idleStateKey, idle);
      OverrideClipEventsToNew(_walkingStateKey, walking);
      OverrideClipEventsToNew(_blockingStateKey, blocking);
      OverrideClipEventsToNew(_blockingOutStateKey, blockingOut);
      OverrideClipEventsToNew(_disablingStateKey, disabling);

      var runtimeOverrides = new AnimatorOverrideController()
      {
        runtimeAnimatorController = effectiveController,
        [_idleStateKey] = idle,
        [_walkingStateKey] = walking,
        [_blockingStateKey] = blocking,
        [_blockingOutStateKey] = blockingOut,
        [_disablingStateKey] = disabling,
      };

      Animator.Swap(runtimeOverrides);
    }

    // Animator.runtimeAnimatorController can return internal override, which is using runtime controller and does not have direct access to clips 
    private RuntimeAnimatorController GetEffectiveController()
    {
      // Follows runtimeAnimatorController through any chain of override controllers until it
      // reaches one that is not an override. For example, an override made by an earlier SetClips
      // resolves to the controller it wrapped.
      RuntimeAnimatorController effectiveController = Animator.runtimeAnimatorController;
      AnimatorOverrideController controller = effectiveController as AnimatorOverrideController;

      while (controller != null)
      {
        effectiveController = controller.runtimeAnimatorController;
        controller = effectiveController as AnimatorOverrideController;
      }

      return effectiveController;
    }

    /// <summary>
    /// Clears the destination clip's events and adds each of the source's. This edits the
    /// destination clip object itself, so everything referencing that clip sees the new events.
    /// When both arguments are the same clip, nothing is done.
    /// </summary>
    private void OverrideClipEvents(AnimationClip source, AnimationClip destination)
    {
      if (source == destination) return;

      AnimationEvent[] cachedEvents = source.events;
      destination.events = new AnimationEvent[0];

      foreach (AnimationEvent cachedEvent in cachedEvents)
      {
        destination.AddEvent(cachedEvent);
      }
    }

    /// <summary>
    /// Uses an exact name match, unlike FindAnimatorClip's suffix match, and returns null when no
    /// clip matches.
    /// </summary>
    private AnimationClip GetClip(RuntimeAnimatorController effectiveController, string clipName) =>
      effectiveController.animationClips.FirstOrDefault(clip => clip.name == clipName);
  }
}
