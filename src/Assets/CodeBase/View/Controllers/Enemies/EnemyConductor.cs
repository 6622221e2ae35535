/*
 * Drives an enemy's Unity Animator by turning gameplay requests into trigger and bool parameters:
 * attacks, abilities, casts, hits, parry and riposte staggers, dialog and special states. It also
 * maps the animator's current full-path state hash to an EnemyState and relays animation events to
 * public callback fields. Animation events call the On...Frame methods by name, and each of those
 * invokes its matching Action field. SetState and ReportStateExit receive state hashes from
 * outside; they update State, raise StateEntered/StateExited and settle the stagger promise.
 * OnAwake builds the hash tables, and whenever the runtime controller is set or swapped, an
 * OnBeforeParryFrames event is inserted ahead of each OnParryFrames event in the clips. Each
 * Update checks whether a watched dialog animation has ended and pushes the current speed into the
 * animator, while cast ends and interrupts are published as flagged entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Settings;
using Common.Extensions;
using Mechanics;
using RSG;
using UnityEngine;
using View.Abstract;
using Zenject;
using Entitas = Assets.Entitas;
using Extensions = Assets.CodeBase.Common.Extensions.Extensions;

namespace Assets.CodeBase.View.Controllers.Enemies
{
  public class EnemyConductor : EnemyDependant, IAnimationConductor
  {
    /// <summary>
    /// Lead time, in seconds of clip time, by which an OnBeforeParryFrames event precedes its
    /// OnParryFrames event when the parry indicator setting is Manual; see GetBeforeParryCheckTime.
    /// </summary>
    private const float BeforeParryCheckTime = .5f;
    
    [SerializeField] private Animator _animator;
    /// <summary>
    /// When true, OnStart leaves the animator where it is instead of jumping to Idle at a random
    /// phase.
    /// </summary>
    public bool SkipForceToIdleOnStart;
    public Animator Animator => _animator;

    private float _speedAfterPause;
    private bool _paused;

    /// <summary>
    /// Subscribers for animation events; each is invoked by the On...Frame or On...Ended method of
    /// the matching name. Being public fields, they can be overwritten with = as well as added to,
    /// as OnMiniFinished does for DialogAnimationFinishedFrameCallback.
    /// </summary>
    [HideInInspector] public Action AttackActiveFrameStartCallback;
    [HideInInspector] public Action DamageFrameCallback;
    [HideInInspector] public Action Damage2FrameCallback;
    [HideInInspector] public Action Cast1EndedFrameCallback;
    [HideInInspector] public Action Cast2EndedFrameCallback;
    [HideInInspector] public Action Cast3EndedFrameCallback;
    [HideInInspector] public Action Cast4EndedFrameCallback;
    [HideInInspector] public Action ParryFramesCallback;
    [HideInInspector] public Action Cast1PointCallback;
    [HideInInspector] public Action Cast2PointCallback;
    [HideInInspector] public Action Cast3PointCallback;
    [HideInInspector] public Action Cast4PointCallback;
    [HideInInspector] public Action Ability1FrameCallback;
    [HideInInspector] public Action Ability2FrameCallback;
    [HideInInspector] public Action Ability3FrameCallback;
    [HideInInspector] public Action Ability4FrameCallback;
    [HideInInspector] public Action Ability5FrameCallback;
    [HideInInspector] public Action Ability6FrameCallback;
    [HideInInspector] public Action Ability7FrameCallback;
    [HideInInspector] public Action Ability8FrameCallback;
    [HideInInspector] public Action Ability9FrameCallback;
    [HideInInspector] public Action RiposteFxFrameCallback;
    [HideInInspector] public Action DialogAnimationFinishedFrameCallback;
    /// <summary>
    /// Receives the clip time between an inserted before-parry event and its parry event, as stored
    /// in the event's floatParameter by AddBeforeParryEvent.
    /// </summary>
    [HideInInspector] public Action<float> BeforeParryCheckCallback;
    [HideInInspector] public Action Custom1Callback;
    [HideInInspector] public Action Custom2Callback;
    [HideInInspector] public Action SpecialState1Callback;
    [HideInInspector] public Action ExitSpecialState1Callback;
    /// <summary>
    /// Raised with the mapped state by SetState and ReportStateExit respectively.
    /// </summary>
    [HideInInspector] public Action<EnemyState> StateEntered;
    [HideInInspector] public Action<EnemyState> StateExited;

    /// <summary>
    /// Last state reported through SetState; it is not read back from the animator, so it only
    /// changes on the next SetState call.
    /// </summary>
    public EnemyState State { get; private set; }

    /// <summary>
    /// These strings must equal the method names OnParryFrames and OnBeforeParryFrames, because
    /// Unity animation events dispatch to methods by name and clips are scanned for events with
    /// exactly these function names.
    /// </summary>
    private const string OnParryFramesEventName = "OnParryFrames";
    private const string OnBeforeParryFramesEventName = "OnBeforeParryFrames";
    /// <summary>
    /// Full-path hashes of layer 0 states, compared against AnimatorStateInfo.fullPathHash, so the
    /// "Base Layer." prefix is required for a match. Cast set 1 uses the unnumbered names
    /// BeginCast, Cast and EndCast.
    /// </summary>
    private readonly int _idleStateHash = Animator.StringToHash("Base Layer.Idle");
    private readonly int _hitStateHash = Animator.StringToHash("Base Layer.Hit");
    private readonly int _enterParriedStateHash = Animator.StringToHash("Base Layer.EnterParried");
    private readonly int _parriedStateHash = Animator.StringToHash("Base Layer.Parried");
    private readonly int _exitParriedStateHash = Animator.StringToHash("Base Layer.ExitParried");
    private readonly int _enterRipostedStateHash = Animator.StringToHash("Base Layer.EnterRiposted");
    private readonly int _ripostedStateHash = Animator.StringToHash("Base Layer.Riposted");
    private readonly int _exitRipostedStateHash = Animator.StringToHash("Base Layer.ExitRiposted");
    private readonly int _enterDisabledStateHash = Animator.StringToHash("Base Layer.EnterDisabled");
    private readonly int _disabledStateHash = Animator.StringToHash("Base Layer.Disabled");
    private readonly int _exitDisabledStateHash = Animator.StringToHash("Base Layer.ExitDisabled");
    private readonly int _attack1StateHash = Animator.StringToHash("Base Layer.Attack1");
    private readonly int _attack2StateHash = Animator.StringToHash("Base Layer.Attack2");
    private readonly int _attack3StateHash = Animator.StringToHash("Base Layer.Attack3");
    private readonly int _attack4StateHash = Animator.StringToHash("Base Layer.Attack4");
    private readonly int _attack5StateHash = Animator.StringToHash("Base Layer.Attack5");
    private readonly int _attack6StateHash = Animator.StringToHash("Base Layer.Attack6");
    private readonly int _attack7StateHash = Animator.StringToHash("Base Layer.Attack7");
    private readonly int _attack8StateHash = Animator.StringToHash("Base Layer.Attack8");
    private readonly int _attack9StateHash = Animator.StringToHash("Base Layer.Attack9");
    private readonly int _attack10StateHash = Animator.StringToHash("Base Layer.Attack10");
    private readonly int _attack11StateHash = Animator.StringToHash("Base Layer.Attack11");
    private readonly int _attack12StateHash = Animator.StringToHash("Base Layer.Attack12");
    private readonly int _attack13StateHash = Animator.StringToHash("Base Layer.Attack13");
    private readonly int _attack14StateHash = Animator.StringToHash("Base Layer.Attack14");
    private readonly int _attack15StateHash = Animator.StringToHash("Base Layer.Attack15");
    private readonly int _ability1StateHash = Animator.StringToHash("Base Layer.Ability1");
    private readonly int _ability2StateHash = Animator.StringToHash("Base Layer.Ability2");
    private readonly int _ability3StateHash = Animator.StringToHash("Base Layer.Ability3");
    private readonly int _ability4StateHash = Animator.StringToHash("Base Layer.Ability4");
    private readonly int _ability5StateHash = Animator.StringToHash("Base Layer.Ability5");
    private readonly int _ability6StateHash = Animator.StringToHash("Base Layer.Ability6");
    private readonly int _ability7StateHash = Animator.StringToHash("Base Layer.Ability7");
    private readonly int _ability8StateHash = Animator.StringToHash("Base Layer.Ability8");
    private readonly int _ability9StateHash = Animator.StringToHash("Base Layer.Ability9");
    private readonly int _beginCast1StateHash = Animator.StringToHash("Base Layer.BeginCast");
    private readonly int _cast1StateHash = Animator.StringToHash("Base Layer.Cast");
    private readonly int _endCast1StateHash = Animator.StringToHash("Base Layer.EndCast");
    private readonly int _beginCast2StateHash = Animator.StringToHash("Base Layer.BeginCast2");
    private readonly int _cast2StateHash = Animator.StringToHash("Base Layer.Cast2");
    private readonly int _endCast2StateHash = Animator.StringToHash("Base Layer.EndCast2");
    private readonly int _beginCast3StateHash = Animator.StringToHash("Base Layer.BeginCast3");
    private readonly int _cast3StateHash = Animator.StringToHash("Base Layer.Cast3");
    private readonly int _endCast3StateHash = Animator.StringToHash("Base Layer.EndCast3");
    private readonly int _beginCast4StateHash = Animator.StringToHash("Base Layer.BeginCast4");
    private readonly int _cast4StateHash = Animator.StringToHash("Base Layer.Cast4");
    private readonly int _endCast4StateHash = Animator.StringToHash("Base Layer.EndCast4");
    private readonly int _interruptedStateHash = Animator.StringToHash("Base Layer.Interrupted");
    private readonly int _dialogIdleStateHash = Animator.StringToHash("Base Layer.DialogIdle");
    private readonly int _dialogAnimation1StateHash = Animator.StringToHash("Base Layer.Animation1");
    private readonly int _dialogAnimation2StateHash = Animator.StringToHash("Base Layer.Animation2");
    private readonly int _dialogAnimation3StateHash = Animator.StringToHash("Base Layer.Animation3");
    private readonly int _dialogAnimation4StateHash = Animator.StringToHash("Base Layer.Animation4");
    private readonly int _dialogAnimation5StateHash = Animator.StringToHash("Base Layer.Animation5");
    private readonly int _dialogState1StateHash = Animator.StringToHash("Base Layer.DialogState1");
    private readonly int _dialogState2StateHash = Animator.StringToHash("Base Layer.DialogState2");
    private readonly int _dialogState3StateHash = Animator.StringToHash("Base Layer.DialogState3");
    private readonly int _dialogState4StateHash = Animator.StringToHash("Base Layer.DialogState4");
    private readonly int _specialState1StateHash = Animator.StringToHash("Base Layer.SpecialState1");

    /// <summary>
    /// Lookup tables filled in OnAwake and used by the IsIn...State checks and StateFor;
    /// _castStates holds all twelve begin, loop and end states of the four cast sets.
    /// </summary>
    private int[] _attackStates;
    private int[] _abilityStates;
    private int[] _castStates;
    protected int[] _dialogAnimationStates;

    /// <summary>
    /// Trigger parameter names for attacks, in the same order as the Attack1Name to Attack15Name
    /// constants.
    /// </summary>
    public readonly string[] AttackNames = { "Attack1", "Attack2", "Attack3", "Attack4", "Attack5", "Attack6",
      "Attack7", "Attack8", "Attack9", "Attack10", "Attack11", "Attack12", "Attack13", "Attack14", "Attack15" };

    private const string Attack1Name = "Attack1";
    private const string Attack2Name = "Attack2";
    private const string Attack3Name = "Attack3";
    private const string Attack4Name = "Attack4";
    private const string Attack5Name = "Attack5";
    private const string Attack6Name = "Attack6";
    private const string Attack7Name = "Attack7";
    private const string Attack8Name = "Attack8";
    private const string Attack9Name = "Attack9";
    private const string Attack10Name = "Attack10";
    private const string Attack11Name = "Attack11";
    private const string Attack12Name = "Attack12";
    private const string Attack13Name = "Attack13";
    private const string Attack14Name = "Attack14";
    private const string Attack15Name = "Attack15";
    /// <summary>
    /// Parameter hashes use the bare parameter name, unlike the state hashes above. Hit, attack,
    /// ability, dialog animation, Interrupted, Parried and Riposted are set as triggers; the Is...
    /// names are bools, and cast set 1 uses IsCasting without a number.
    /// </summary>
    private readonly int _attack1Hash = Animator.StringToHash(Attack1Name);
    private readonly int _attack2Hash = Animator.StringToHash(Attack2Name);
    private readonly int _attack3Hash = Animator.StringToHash(Attack3Name);
    private readonly int _attack4Hash = Animator.StringToHash(Attack4Name);
    private readonly int _attack5Hash = Animator.StringToHash(Attack5Name);
    private readonly int _attack6Hash = Animator.StringToHash(Attack6Name);
    private readonly int _attack7Hash = Animator.StringToHash(Attack7Name);
    private readonly int _attack8Hash = Animator.StringToHash(Attack8Name);
    private readonly int _attack9Hash = Animator.StringToHash(Attack9Name);
    private readonly int _attack10Hash = Animator.StringToHash(Attack10Name);
    private readonly int _attack11Hash = Animator.StringToHash(Attack11Name);
    private readonly int _attack12Hash = Animator.StringToHash(Attack12Name);
    private readonly int _attack13Hash = Animator.StringToHash(Attack13Name);
    private readonly int _attack14Hash = Animator.StringToHash(Attack14Name);
    private readonly int _attack15Hash = Animator.StringToHash(Attack15Name);
    private readonly int _hitHash = Animator.StringToHash("Hit");
    private readonly int _ability1Hash = Animator.StringToHash("Ability1");
    private readonly int _ability2Hash = Animator.StringToHash("Ability2");
    private readonly int _ability3Hash = Animator.StringToHash("Ability3");
    private readonly int _ability4Hash = Animator.StringToHash("Ability4");
    private readonly int _ability5Hash = Animator.StringToHash("Ability5");
    private readonly int _ability6Hash = Animator.StringToHash("Ability6");
    private readonly int _ability7Hash = Animator.StringToHash("Ability7");
    private readonly int _ability8Hash = Animator.StringToHash("Ability8");
    private readonly int _ability9Hash = Animator.StringToHash("Ability9");
    private readonly int _interruptedHash = Animator.StringToHash("Interrupted");
    private readonly int _parriedHash = Animator.StringToHash("Parried");
    private readonly int _ripostedHash = Animator.StringToHash("Riposted");
    private readonly int _isDisabledHash = Animator.StringToHash("IsDisabled");
    private readonly int _isCasting1Hash = Animator.StringToHash("IsCasting");
    private readonly int _isCasting2Hash = Animator.StringToHash("IsCasting2");
    private readonly int _isCasting3Hash = Animator.StringToHash("IsCasting3");
    private readonly int _isCasting4Hash = Animator.StringToHash("IsCasting4");
    private readonly int _dialogAnimation1Hash = Animator.StringToHash("DialogAnimation1");
    private readonly int _dialogAnimation2Hash = Animator.StringToHash("DialogAnimation2");
    private readonly int _dialogAnimation3Hash = Animator.StringToHash("DialogAnimation3");
    private readonly int _dialogAnimation4Hash = Animator.StringToHash("DialogAnimation4");
    private readonly int _dialogAnimation5Hash = Animator.StringToHash("DialogAnimation5");
    private readonly int _isInDialogHash = Animator.StringToHash("IsInDialog");
    private readonly int _isInDialogState1Hash = Animator.StringToHash("IsInDialogState1");
    private readonly int _isInDialogState2Hash = Animator.StringToHash("IsInDialogState2");
    private readonly int _isInDialogState3Hash = Animator.StringToHash("IsInDialogState3");
    private readonly int _isInDialogState4Hash = Animator.StringToHash("IsInDialogState4");
    private readonly int _isInSpecialState1Hash = Animator.StringToHash("IsInSpecialState1");
    
    /// <summary>
    /// Trigger hash tables built in OnAwake. The index passed to PlayAttack, PlayAbility or
    /// PlayDialogAnimation is 1-based, so index 3 reads element 2.
    /// </summary>
    protected int[] _dialogAnimations;
    private int[] _attacks;
    private int[] _abilities;
    /// <summary>
    /// Abilities followed by attacks; ActionRequested scans this list to tell whether an action
    /// trigger is pending.
    /// </summary>
    private List<int> _triggerActions;

    /// <summary>
    /// The single end watch armed by SetOnWatchEnd: the watched state's full-path hash, the state
    /// that was active when the watch began, and the action to run once the watched state is left.
    /// Only one watch exists at a time, and arming a new one overwrites the old.
    /// </summary>
    private int? _animationUnderWatchHash;
    private int? _oldAnimationHash;
    private Action _onAnimationEnded;
    /// <summary>
    /// Set after the first clone, so the clone runs at most once per instance.
    /// </summary>
    private bool _animatorCloned;
    /// <summary>
    /// When set, replaces the Swiftness-based speed that Update applies each frame; null returns to
    /// the stat.
    /// </summary>
    private float? _speedOverride;
    /// <summary>
    /// Pending promise returned by PlayStaggered; it is resolved in ReportParryOrRiposteEnded and
    /// rejected in CleanUp.
    /// </summary>
    private Promise _staggeredOrRipostedPromise;
    private ISettings _settings;

    [Inject]
    private void Construct(ISettings settings) => _settings = settings;

    protected override void OnAwake()
    {
      base.OnAwake();

      // Falls back to the Animator on this GameObject when none is assigned in the inspector. It
      // must be found before the clone and before the clip scan at the end of OnAwake.
      if (!_animator)
      {
        _animator = GetComponent<Animator>();
      }
      // Runs before OnRuntimeControllerChanged, so the clip scan reads the controller this
      // instance keeps.
      CloneAnimatorControllerIfNeeded();

      _attacks = new[]
      {
        _attack1Hash, _attack2Hash, _attack3Hash, _attack4Hash, _attack5Hash, _attack6Hash, _attack7Hash, _attack8Hash,
        _attack9Hash, _attack10Hash, _attack11Hash, _attack12Hash, _attack13Hash, _attack14Hash, _attack15Hash
      };
      _abilities = new[]
      {
        _ability1Hash, _ability2Hash, _ability3Hash, _ability4Hash, _ability5Hash, _ability6Hash, _ability7Hash,
        _ability8Hash, _ability9Hash
      };
      _dialogAnimations = new[]
      {
        _dialogAnimation1Hash, _dialogAnimation2Hash, _dialogAnimation3Hash, _dialogAnimation4Hash,
        _dialogAnimation5Hash
      };
      _attackStates = new[]
      {
        _attack1StateHash, _attack2StateHash, _attack3StateHash, _attack4StateHash, _attack5StateHash,
        _attack6StateHash, _attack7StateHash, _attack8StateHash, _attack9StateHash, _attack10StateHash,
        _attack11StateHash, _attack12StateHash, _attack13StateHash, _attack14StateHash, _attack15StateHash
      };
      _abilityStates = new[]
      {
        _ability1StateHash, _ability2StateHash, _ability3StateHash, _ability4StateHash, _ability5StateHash,
        _ability6StateHash, _ability7StateHash, _ability8StateHash, _ability9StateHash
      };
      _castStates = new[]
      {
        _beginCast1StateHash, _cast1StateHash, _endCast1StateHash, _beginCast2StateHash, _cast2StateHash,
        _endCast2StateHash, _beginCast3StateHash, _cast3StateHash, _endCast3StateHash, _beginCast4StateHash,
        _cast4StateHash, _endCast4StateHash
      };
      _dialogAnimationStates = new[]
      {
        _dialogAnimation1StateHash, _dialogAnimation2StateHash, _dialogAnimation3StateHash, _dialogAnimation4StateHash,
        _dialogAnimation5StateHash
      };

      // Built after both trigger arrays exist; ActionRequested depends on it, so PlayHit cannot
      // work before OnAwake has run.
      _triggerActions = _abilities.Concat(_attacks).ToList();
      // Inserts before-parry events into the clips of the initial controller.
      OnRuntimeControllerChanged();
    }

    private void CloneAnimatorControllerIfNeeded()
    {
      if (_animatorCloned) return;
      _animator.runtimeAnimatorController = _animator.runtimeAnimatorController.Clone();
      _animatorCloned = true;
    }

    protected override void OnStart()
    {
      if (!SkipForceToIdleOnStart)
      {
        // Starts Idle on layer 0 at a random normalized time between 0 and 1, so enemies spawned
        // together don't play their idle loops in step.
        _animator.Play(_idleStateHash, 0, UnityEngine.Random.Range(0f, 1f));
      }
    }

    public override void Update()
    {
      base.Update();
      // The end watch is checked every frame, before the speed is updated.
      WatchAnimationEnd();
      if (Monster != null)
      {
        // Animator speed follows the monster's effective Swiftness each frame unless
        // SetSpeedOverride holds a value; with no Monster the speed is left unchanged.
        SetSpeed(_speedOverride ?? Monster.MainStats[StatsMain.Swiftness].Effective);
      }
    }

    public override void CleanUp()
    {
      // Only the callbacks below are cleared. AttackActiveFrameStartCallback,
      // BeforeParryCheckCallback, Custom2Callback, the special-state callbacks and
      // StateEntered/StateExited keep their subscribers.
      DamageFrameCallback = null;
      Damage2FrameCallback = null;
      ParryFramesCallback = null;
      Ability1FrameCallback = null;
      Ability2FrameCallback = null;
      Ability3FrameCallback = null;
      Ability4FrameCallback = null;
      Ability5FrameCallback = null;
      Ability6FrameCallback = null;
      Ability7FrameCallback = null;
      Ability8FrameCallback = null;
      Ability9FrameCallback = null;
      RiposteFxFrameCallback = null;
      Cast1EndedFrameCallback = null;
      Cast2EndedFrameCallback = null;
      Cast3EndedFrameCallback = null;
      Cast4EndedFrameCallback = null;
      Cast1PointCallback = null;
      Cast2PointCallback = null;
      Cast3PointCallback = null;
      Cast4PointCallback = null;
      Custom1Callback = null;
      DialogAnimationFinishedFrameCallback = null;
      // A pending stagger promise is rejected with a null exception and then dropped, so a later
      // ReportStateExit cannot resolve it.
      _staggeredOrRipostedPromise?.Reject(default);
      _staggeredOrRipostedPromise = null;
    }

    public void SetOverrideController(AnimatorOverrideController overrideController)
    {
      // OnAwake has already set the clone flag, so this only clones when it runs before OnAwake.
      CloneAnimatorControllerIfNeeded();
      _animator.Swap(overrideController);
      // The swapped controller can bring new clips, so they are scanned again for parry events.
      // Clips that already hold one before-parry event per parry event are left alone.
      OnRuntimeControllerChanged();
    }

    /// <summary>
    /// Takes a layer 0 full-path hash; hashes that StateFor does not recognise make State Idle,
    /// which also triggers the Idle branch below.
    /// </summary>
    public void SetState(int currentStateHash)
    {
      State = StateFor(currentStateHash);
      StateEntered?.Invoke(State);

      if (State == EnemyState.Interrupted)
      {
        // Entering Interrupted clears only the IsCasting bool of cast set 1, whereas Interrupt
        // clears all four.
        EndCasting();
      }

      if (State == EnemyState.Idle)
      {
        // The riposte flag reset is skipped when the parent has been destroyed.
        if (Parent.IsDestroyedOrNull())
          return;
        // Back in Idle, the minion entity, if there is one, is no longer marked ready for riposte
        // damage.
        Parent.MinionEntity?.With(x => x.isReadyForRiposteDamage = false);
      }
    }

    public void ReportStateExit(int currentStateHash)
    {
      EnemyState state = StateFor(currentStateHash);
      // The promise is settled before StateExited subscribers are invoked.
      ReportParryOrRiposteEnded(state);
      StateExited?.Invoke(state);
    }

    /// <summary>
    /// A stagger that turns into a riposte settles only when the riposte end state exits. A plain
    /// parry settles when its end state exits, unless the Riposted trigger is still pending.
    /// Example: ExitParried exits while Riposted is set, so the promise stays pending until
    /// ExitRiposted exits, or Riposted itself if the controller has no ExitRiposted.
    /// </summary>
    private void ReportParryOrRiposteEnded(EnemyState enemyState)
    {
      void ResolvePromise()
      {
        _staggeredOrRipostedPromise?.Resolve();
        _staggeredOrRipostedPromise = null;
      }
      
      if (enemyState == RipostedEndState())
      {
        ResolvePromise();
        return;
      }

      if (enemyState == ParriedEndState() && !_animator.GetBool(_ripostedHash))
      {
        ResolvePromise();
      }
    }

    /// <summary>
    /// Controllers without an ExitRiposted state on layer 0 end the riposte on Riposted itself.
    /// </summary>
    private EnemyState RipostedEndState()
    {
      if (_animator.HasState(0, _exitRipostedStateHash))
        return EnemyState.ExitRiposted;
      return EnemyState.Riposted;
    }
    
    /// <summary>
    /// Same rule for the parried sequence: ExitParried if the controller has it, otherwise Parried.
    /// </summary>
    private EnemyState ParriedEndState()
    {
      if (_animator.HasState(0, _exitParriedStateHash))
        return EnemyState.ExitParried;
      return EnemyState.Parried;
    }

    public bool IsInState(EnemyState state)
    {
      return State == state;
    }

    /// <summary>
    /// Uses the cached State, whereas the three checks below read the animator's current state
    /// directly.
    /// </summary>
    public bool IsInParriedState()
    {
      return State == EnemyState.EnterParried
             || State == EnemyState.Parried
             || State == EnemyState.ExitParried;
    }

    /// <summary>
    /// Reads the current state of layer 0, not the next one, so during a transition into an attack
    /// this still reports the old state.
    /// </summary>
    public bool IsInAttackState()
    {
      int currentStateHash = _animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
      return _attackStates.Contains(currentStateHash);
    }

    public bool IsInAbilityState()
    {
      int currentStateHash = _animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
      return _abilityStates.Contains(currentStateHash);
    }

    public bool IsInCastState()
    {
      int currentStateHash = _animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
      return _castStates.Contains(currentStateHash);
    }

    public virtual void PlayHit()
    {
      // The hit trigger is dropped while an attack or ability trigger is pending or any cast bool
      // is on, so a hit cannot cut into a requested action.
      if (ActionRequested()) return;
      _animator.SetTrigger(_hitHash);
    }

    public void PlayAttack(int index)
    {
      // The index is 1-based: PlayAttack(1) fires Attack1.
      _animator.SetTrigger(_attacks.ElementAtOrFirst(index - 1));
    }

    public void PlayAbility(int index)
    {
      _animator.SetTrigger(_abilities.ElementAtOrFirst(index - 1));
    }

    public void PlayDialogAnimation(int index, Action onFinished = null)
    {
      _animator.SetTrigger(_dialogAnimations.ElementAtOrFirst(index - 1));
      // The end is detected by two paths, whichever comes first: the end watch on the matching
      // AnimationN state, or the DialogAnimationFinished animation event. Each path disarms the
      // other before calling onFinished, so it runs once. With onFinished null the watch is still
      // armed, but with no action.
      SetOnWatchEnd(_dialogAnimationStates.ElementAtOrFirst(index - 1), onFinished == null ? (Action)null : () =>
      {
        DialogAnimationFinishedFrameCallback -= OnMiniFinished;
        onFinished();
      });
      if (onFinished != null)
        DialogAnimationFinishedFrameCallback += OnMiniFinished;

      void OnMiniFinished()
      {
        // Assigning null removes every subscriber of the finished event, not just OnMiniFinished.
        DialogAnimationFinishedFrameCallback = null;
        ResetWatchEnd();
        onFinished();
      }
    }

    public void Interrupt()
    {
      // Pending hit, attack and ability triggers are always cleared. The cast-bool reset and the
      // Interrupted trigger happen only if layer 0 is currently in an attack, ability or cast
      // state.
      ResetAllTriggers();
      if (IsInAttackState() || IsInAbilityState() || IsInCastState())
      {
        _animator.SetBool(_isCasting1Hash, false);
        _animator.SetBool(_isCasting2Hash, false);
        _animator.SetBool(_isCasting3Hash, false);
        _animator.SetBool(_isCasting4Hash, false);
        _animator.SetTrigger(_interruptedHash);
      }

      // In every case, publishes the interrupt as an entity that carries this conductor and the
      // parent's Affectable, flagged as a conductor event and as interrupted.
      Entitas.CreateEntity.Empty()
        .AddConductor(this)
        .AddAffectable(Parent.Affectable)
        .With(x => x.isConductorEvent = true)
        .With(x => x.isInterrupted = true);
    }

    /// <summary>
    /// Each call replaces the stored promise. A promise still pending from an earlier call settles
    /// together with the new one.
    /// </summary>
    public IPromise PlayStaggered()
    {
      var previous = _staggeredOrRipostedPromise;
      _staggeredOrRipostedPromise = new Promise();
      if (previous != null)
        _staggeredOrRipostedPromise.Then(() => previous.Resolve(), ex => previous.Reject(ex));
      // The promise resolves later in ReportParryOrRiposteEnded, once the parried or riposted end
      // state exits.
      _animator.SetTrigger(_parriedHash);
      return _staggeredOrRipostedPromise;
    }

    public void PlayRiposted()
    {
      // Setting Riposted while staggered keeps the PlayStaggered promise pending past the parried
      // end state.
      _animator.SetTrigger(_ripostedHash);
    }

    public void SetDisabled(bool disabled)
    {
      if (disabled)
      {
        // Disabling from any state other than Idle interrupts first; enabling only clears the
        // bool.
        if (_animator.GetCurrentAnimatorStateInfo(0).fullPathHash != _idleStateHash)
          Interrupt();
      }

      _animator.SetBool(_isDisabledHash, disabled);
    }

    public void StartCasting()
    {
      _animator.SetBool(_isCasting1Hash, true);
    }

    /// <summary>
    /// Indices 2 to 4 pick their own bool; any other value, including 1 and 0, drives IsCasting.
    /// </summary>
    public void StartCasting(int castingIndex)
    {
      switch (castingIndex)
      {
        case 2:
          _animator.SetBool(_isCasting2Hash, true);
          break;
        case 3:
          _animator.SetBool(_isCasting3Hash, true);
          break;
        case 4:
          _animator.SetBool(_isCasting4Hash, true);
          break;
        default:
          _animator.SetBool(_isCasting1Hash, true);
          break;
      }
    }
    
    /// <summary>
    /// Clears only cast set 1; the indexed overload handles sets 2 to 4.
    /// </summary>
    public void EndCasting()
    {
      _animator.SetBool(_isCasting1Hash, false);
    }

    public void EndCasting(int castingIndex)
    {
      switch (castingIndex)
      {
        case 2:
          _animator.SetBool(_isCasting2Hash, false);
          break;
        case 3:
          _animator.SetBool(_isCasting3Hash, false);
          break;
        case 4:
          _animator.SetBool(_isCasting4Hash, false);
          break;
        default:
          _animator.SetBool(_isCasting1Hash, false);
          break;
      }
    }

    public void SetInDialog(bool isInDialog)
    {
      _animator.SetBool(_isInDialogHash, isInDialog);
    }

    /// <summary>
    /// Bools are only set here, so several dialog-state bools can be on at once until
    /// ResetDialogState clears them. Unknown indices use state 1.
    /// </summary>
    public void EnterDialogState(int stateIndex)
    {
      switch (stateIndex)
      {
        case 1:
          _animator.SetBool(_isInDialogState1Hash, true);
          break;
        case 2:
          _animator.SetBool(_isInDialogState2Hash, true);
          break;
        case 3:
          _animator.SetBool(_isInDialogState3Hash, true);
          break;
        case 4:
          _animator.SetBool(_isInDialogState4Hash, true);
          break;
        default:
          _animator.SetBool(_isInDialogState1Hash, true);
          break;
      }
    }

    /// <summary>
    /// There is only one special state, so every index sets IsInSpecialState1.
    /// </summary>
    public void EnterSpecialState(int stateIndex)
    {
      switch (stateIndex)
      {
        case 1:
          _animator.SetBool(_isInSpecialState1Hash, true);
          break;
        default:
          _animator.SetBool(_isInSpecialState1Hash, true);
          break;
      }
    }

    public void ResetSpecialState()
    {
      _animator.SetBool(_isInSpecialState1Hash, false);
    }

    /// <summary>
    /// Jumps straight to the state through Animator.Play, without waiting for transitions or
    /// parameters.
    /// </summary>
    public void ForceToState(int stateHash)
    {
      _animator.Play(stateHash);
    }

    /// <summary>
    /// -1, the default, clears all four bools; 1 to 4 clear one each; any other value clears state
    /// 1.
    /// </summary>
    public void ResetDialogState(int index = -1)
    {
      void ResetAll()
      {
        _animator.SetBool(_isInDialogState1Hash, false);
        _animator.SetBool(_isInDialogState2Hash, false);
        _animator.SetBool(_isInDialogState3Hash, false);
        _animator.SetBool(_isInDialogState4Hash, false);
      }
      
      if (index == -1)
      {
        ResetAll();
        return;
      }
      
      switch (index)
      {
        case 1:
          _animator.SetBool(_isInDialogState1Hash, false);
          break;
        case 2:
          _animator.SetBool(_isInDialogState2Hash, false);
          break;
        case 3:
          _animator.SetBool(_isInDialogState3Hash, false);
          break;
        case 4:
          _animator.SetBool(_isInDialogState4Hash, false);
          break;
        default:
          _animator.SetBool(_isInDialogState1Hash, false);
          break;
      }
    }

    public void ResetInterrupt()
    {
      _animator.ResetTrigger(_interruptedHash);
    }

    public void ResetHit()
    {
      _animator.ResetTrigger(_hitHash);
    }

    public void ResetAllTriggers()
    {
      // Returns early when no controller is assigned. The null checks below let this run before
      // OnAwake has built the tables. Interrupted, Parried, Riposted and the dialog triggers are
      // not reset here.
      if (_animator.runtimeAnimatorController == null)
        return;

      _animator.ResetTrigger(_hitHash);
      if (_attacks != null)
      {
        foreach (int attackHash in _attacks)
        {
          _animator.ResetTrigger(attackHash);
        }
      }

      if (_abilities != null)
      {
        foreach (int abilityHash in _abilities)
        {
          _animator.ResetTrigger(abilityHash);
        }
      }
    }

    public void ForceResetToIdle()
    {
      // Rebind reinitializes the animator, so it restarts from the controller's default state
      // instead of transitioning there.
      _animator.Rebind();
    }

    private void SetSpeed(float speed)
    {
      // Writes only when the value changes, since Update calls this every frame.
      if (_animator.speed != speed)
        _animator.speed = speed;
    }

    public void SetSpeedOverride(float? speed)
    {
      _speedOverride = speed;
    }

    /// <summary>
    /// Does nothing while layer 0 is still in the state that was current when the watch began. The
    /// first change clears _oldAnimationHash, and from then on each frame compares the current
    /// state with the watched one, firing once they differ. Example: a watch is set in DialogIdle
    /// for Animation2, and DialogIdle frames return early. Entering Animation2 clears the old hash
    /// without firing, and the first frame after leaving Animation2 fires. If the first change goes
    /// to some other state, it fires at once.
    /// </summary>
    private void WatchAnimationEnd()
    {
      if (!_animationUnderWatchHash.HasValue)
        return;

      int activeAnimationHash = _animator.GetCurrentAnimatorStateInfo(0).fullPathHash;

      if (_oldAnimationHash == activeAnimationHash)
        return;

      _oldAnimationHash = null;
      if (AnimationEnded())
      {
        // The action is cached and the watch cleared before invoking, so the action can arm a new
        // watch without it being wiped.
        var cachedAction = _onAnimationEnded;
        ResetWatchEnd();
        cachedAction?.Invoke();
      }

      bool AnimationEnded() => activeAnimationHash != _animationUnderWatchHash;
    }

    /// <summary>
    /// Maps a layer 0 full-path hash to a coarser state. The three disabled states collapse to
    /// Disabled, all fifteen attacks to Attack and all dialog animations to DialogAnimation. Any
    /// hash not matched falls back to Idle.
    /// </summary>
    public EnemyState StateFor(int currentStateHash)
    {
      if (currentStateHash == _idleStateHash)
        return EnemyState.Idle;

      if (currentStateHash == _hitStateHash)
        return EnemyState.Hit;

      if (currentStateHash == _enterParriedStateHash)
        return EnemyState.EnterParried;

      if (currentStateHash == _parriedStateHash)
        return EnemyState.Parried;

      if (currentStateHash == _exitParriedStateHash)
        return EnemyState.ExitParried;

      if (currentStateHash == _enterRipostedStateHash)
        return EnemyState.EnterRiposted;

      if (currentStateHash == _ripostedStateHash)
        return EnemyState.Riposted;

      if (currentStateHash == _exitRipostedStateHash)
        return EnemyState.ExitRiposted;

      if (currentStateHash == _disabledStateHash
          || currentStateHash == _enterDisabledStateHash
          || currentStateHash == _exitDisabledStateHash)
        return EnemyState.Disabled;

      if (_attackStates.Contains(currentStateHash))
        return EnemyState.Attack;

      if (currentStateHash == _ability1StateHash)
        return EnemyState.Ability1;

      if (currentStateHash == _ability2StateHash)
        return EnemyState.Ability2;

      if (currentStateHash == _ability3StateHash)
        return EnemyState.Ability3;

      if (currentStateHash == _ability4StateHash)
        return EnemyState.Ability4;

      if (currentStateHash == _ability5StateHash)
        return EnemyState.Ability5;

      if (currentStateHash == _ability6StateHash)
        return EnemyState.Ability6;

      if (currentStateHash == _ability7StateHash)
        return EnemyState.Ability7;

      if (currentStateHash == _ability8StateHash)
        return EnemyState.Ability8;

      if (currentStateHash == _ability9StateHash)
        return EnemyState.Ability9;

      if (currentStateHash == _beginCast1StateHash)
        return EnemyState.BeginCast1;

      if (currentStateHash == _beginCast2StateHash)
        return EnemyState.BeginCast2;

      if (currentStateHash == _beginCast3StateHash)
        return EnemyState.BeginCast3;

      if (currentStateHash == _beginCast4StateHash)
        return EnemyState.BeginCast4;

      if (currentStateHash == _cast1StateHash)
        return EnemyState.Cast1;

      if (currentStateHash == _cast2StateHash)
        return EnemyState.Cast2;

      if (currentStateHash == _cast3StateHash)
        return EnemyState.Cast3;

      if (currentStateHash == _cast4StateHash)
        return EnemyState.Cast4;

      if (currentStateHash == _endCast1StateHash)
        return EnemyState.EndCast1;

      if (currentStateHash == _endCast2StateHash)
        return EnemyState.EndCast2;

      if (currentStateHash == _endCast3StateHash)
        return EnemyState.EndCast3;

      if (currentStateHash == _endCast4StateHash)
        return EnemyState.EndCast4;

      if (currentStateHash == _interruptedStateHash)
        return EnemyState.Interrupted;

      if (currentStateHash == _dialogIdleStateHash)
        return EnemyState.DialogIdle;

      if (currentStateHash == _dialogState1StateHash)
        return EnemyState.DialogState1;

      if (currentStateHash == _dialogState2StateHash)
        return EnemyState.DialogState2;

      if (currentStateHash == _dialogState3StateHash)
        return EnemyState.DialogState3;

      if (currentStateHash == _dialogState4StateHash)
        return EnemyState.DialogState4;

      if (currentStateHash == _specialState1StateHash)
        return EnemyState.SpecialState1;

      // This compares against the Animation1 to Animation5 state hashes.
      if (_dialogAnimationStates.Contains(currentStateHash))
        return EnemyState.DialogAnimation;

      return EnemyState.Idle;
    }

    private void SetOnWatchEnd(int animationHash, Action onFinished)
    {
      // Records the current state so that WatchAnimationEnd waits for the animator to leave it
      // before looking for the watched state's end.
      _oldAnimationHash = _animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
      _animationUnderWatchHash = animationHash;
      _onAnimationEnded = onFinished;
    }

    private bool ActionRequested()
    {
      // GetBool on a trigger parameter reports whether it is set and not yet consumed. The result
      // is therefore true while an attack or ability trigger waits, or while any of the four cast
      // bools is on.
      bool anyAction = false;
      for (int i = 0; i < _triggerActions.Count; i++)
      {
        if (_animator.GetBool(_triggerActions[i]))
        {
          anyAction = true;
          break;
        }
      }

      return anyAction ||
             _animator.GetBool(_isCasting1Hash) ||
             _animator.GetBool(_isCasting2Hash) ||
             _animator.GetBool(_isCasting3Hash) ||
             _animator.GetBool(_isCasting4Hash);
    }

    private void ResetWatchEnd()
    {
      _oldAnimationHash = null;
      _animationUnderWatchHash = null;
      _onAnimationEnded = null;
    }

    /// <summary>
    /// Animation-event entry points: each forwards to the callback field of the same name and does
    /// nothing if nobody is subscribed.
    /// </summary>
    public void OnAttackActiveFrameStartCallback()
    {
      AttackActiveFrameStartCallback?.Invoke(); 
    }

    public void OnDealDamageFrame()
    {
      DamageFrameCallback?.Invoke();
    }

    public void OnDealDamage2Frame()
    {
      Damage2FrameCallback?.Invoke();
    }

    public void OnParryFrames()
    {
      ParryFramesCallback?.Invoke();
    }

    public void OnCastFrame()
    {
      Cast1PointCallback?.Invoke();
    }

    public void OnCast2Frame()
    {
      Cast2PointCallback?.Invoke();
    }

    public void OnCast3Frame()
    {
      Cast3PointCallback?.Invoke();
    }
    
    public void OnCast4Frame()
    {
      Cast4PointCallback?.Invoke();
    }

    public void OnAbility1Frame()
    {
      Ability1FrameCallback?.Invoke();
    }

    public void OnAbility2Frame()
    {
      Ability2FrameCallback?.Invoke();
    }

    public void OnAbility3Frame()
    {
      Ability3FrameCallback?.Invoke();
    }

    public void OnAbility4Frame()
    {
      Ability4FrameCallback?.Invoke();
    }

    public void OnAbility5Frame()
    {
      Ability5FrameCallback?.Invoke();
    }

    public void OnAbility6Frame()
    {
      Ability6FrameCallback?.Invoke();
    }

    public void OnAbility7Frame()
    {
      Ability7FrameCallback?.Invoke();
    }

    public void OnAbility8Frame()
    {
      Ability8FrameCallback?.Invoke();
    }

    public void OnAbility9Frame()
    {
      Ability9FrameCallback?.Invoke();
    }

    public void OnRiposteFxFrame()
    {
      RiposteFxFrameCallback?.Invoke();
    }

    public void OnDialogAnimationFinishedFrame()
    {
      DialogAnimationFinishedFrameCallback?.Invoke();
    }

    /// <summary>
    /// Although private, this is still reached by the OnBeforeParryFrames events that
    /// AddBeforeParryEvent inserts, since Unity resolves animation event functions by name. Timing
    /// is the event's floatParameter.
    /// </summary>
    private void OnBeforeParryFrames(float timing)
    {
      BeforeParryCheckCallback?.Invoke(timing);
    }

    public void OnCustom1Frame()
    {
      Custom1Callback?.Invoke();
    }

    public void OnCustom2Frame()
    {
      Custom2Callback?.Invoke();
    }

    public void OnSpecialState1Frame()
    {
      SpecialState1Callback?.Invoke();
    }

    public void OnExitSpecialState1Frame()
    {
      ExitSpecialState1Callback?.Invoke();
    }

    /// <summary>
    /// Each cast-end event publishes a succeeded-cast entity before notifying that set's
    /// subscribers.
    /// </summary>
    public void OnCastEnded()
    {
      CreateSuccededCast();
      Cast1EndedFrameCallback?.Invoke();
    }

    public void OnCast2Ended()
    {
      CreateSuccededCast();
      Cast2EndedFrameCallback?.Invoke();
    }

    public void OnCast3Ended()
    {
      CreateSuccededCast();
      Cast3EndedFrameCallback?.Invoke();
    }

    public void OnCast4Ended()
    {
      CreateSuccededCast();
      Cast4EndedFrameCallback?.Invoke();
    }

    private void CreateSuccededCast()
    {
      // Uses Parent.Monster as the affectable, whereas Interrupt uses Parent.Affectable.
      Entitas.CreateEntity.Empty()
        .AddConductor(this)
        .AddAffectable(Parent.Monster)
        .With(x => x.isConductorEvent = true)
        .With(x => x.isCast = true)
        .With(x => x.isSucceeded = true);
    }

    public void OnParryThenDealDamage1Frames()
    {
      // Within the same event, the parry callback runs before the damage callback.
      OnParryFrames();
      OnDealDamageFrame();
    }

    public void OnParryThenDealDamage2Frames()
    {
      OnParryFrames();
      OnDealDamage2Frame();
    }

    private void OnRuntimeControllerChanged()
    {
      AddBeforeParryCheckCallback();
    }

    private void AddBeforeParryCheckCallback()
    {
      // If a clip appears more than once in animationClips, the count check in AddBeforeParryEvent
      // skips it after the first pass.
      foreach (AnimationClip clip in _animator.runtimeAnimatorController.animationClips)
      {
        AddBeforeParryEvent(clip);
      }
    }

    /// <summary>
    /// Adds one before-parry event per parry event. Clips with no parry events are skipped, and so
    /// are clips whose before-parry count already equals their parry count, so rescans after
    /// SetOverrideController add no duplicates.
    /// </summary>
    private void AddBeforeParryEvent(AnimationClip clip)
    {
      var parryAnimationEvents = FindAnimationEvents(clip, OnParryFramesEventName);
      if (parryAnimationEvents.Count == 0)
        return;
      var beforeParryAnimationEvents = FindAnimationEvents(clip, OnBeforeParryFramesEventName);
      if (beforeParryAnimationEvents.Count == parryAnimationEvents.Count)
        return;

      foreach (AnimationEvent parryEvent in parryAnimationEvents)
      {
        // Example: a parry event at 0.8 s in Manual mode gives an event at 0.3 s with
        // floatParameter 0.5. In other modes the 1000 s lead clamps the time to 0.1 s, giving
        // floatParameter 0.7. A parry event earlier than 0.1 s yields a negative floatParameter.
        float eventTime = Mathf.Max(.1f, parryEvent.time - GetBeforeParryCheckTime());
        // An existing before-parry event at the same time counts as present; with float.Epsilon as
        // the tolerance, only an equal time matches.
        bool existsBefore = beforeParryAnimationEvents.Find(x => Math.Abs(x.time - eventTime) < float.Epsilon) != null;
        if (!existsBefore)
        {
          var beforeParryEvent = new AnimationEvent
          {
            time = eventTime,
            functionName = OnBeforeParryFramesEventName,
            floatParameter = parryEvent.time - eventTime
          };
          clip.AddEvent(beforeParryEvent);
        }
      }
    }

    private float GetBeforeParryCheckTime()
    {
      // In any mode other than Manual, the lead is large enough that, for clips shorter than 1000
      // s, the before-parry event lands at the 0.1 s floor set in AddBeforeParryEvent.
      if (_settings.Gameplay.ParryIndicatorSettings.Value == ParryIndicatorSettings.Manual)
        return BeforeParryCheckTime;
      return 1000f;
    }

    private List<AnimationEvent> FindAnimationEvents(AnimationClip clip, string functionName)
    {
      // clip.events returns a copy of the clip's events, so the returned list can be read freely;
      // only AddEvent changes the clip.
      return clip.events.Where(e => e.functionName == functionName).ToList();
    }
  }
}
