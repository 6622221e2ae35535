/*
 * Connects the hero's scene object to gameplay. Zenject calls Construct first. OnStart then uses
 * those services to register the hero by instance id, build its Entitas entity, and create
 * HeroDefense and HeroOffence. Update, CleanUp and OnDestroying depend on what OnStart built.
 * Input commands (moving, attacking, charging, shielding, targeting) become Conductor animation
 * calls plus changes to Player, cursor and camera state. A color lock shared by TryLockColor and
 * SetColor keeps a forced tint in place.
 */
using System;
using Abstract;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Gameplay.Combat.Attacks;
using Assets.CodeBase.Gameplay.Combat.HeroAttacks;
using Assets.CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Abstract;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Components.Character;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.Messages;
using Assets.CodeBase.View.PlayerInput;
using Assets.CodeBase.View.PlayerInput.Commands;
using Assets.CodeBase.View.UI;
using Assets.CodeBase.View.UI.QuickBar;
using Assets.CodeBase.View.Visual;
using Assets.Entitas;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.View.Abstract;
using CodeBase.View.Controllers.NailedActorPoints;
using Entitas;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Items;
using Gameplay.Components;
using Gameplay.GamePhysics;
using Infrastructure.InputService;
using Infrastructure.Progress;
using Mechanics;
using StaticData.Data;
using UnityEngine;
using View.Components.Animation;
using View.Controllers.HoldingSkills;
using View.Controllers.Hero;
using View.Controllers.Imp;
using View.Controllers.Imp.FSM.Base;
using View.Controllers.Imp.FSM.States.Transparent;
using View.Controllers.Imp.FSM.States.Transparent.MemoryVision;
using View.SceneText;
using Zenject;
using Cursor = Assets.CodeBase.View.UI.Cursor;
using GearType = Assets.CodeBase.Data.Gear.GearSlotTypeId;

namespace CodeBase.View.Controllers.Hero
{
  public class HeroController : ControllerBase, IAppearance, IAffectableContainer, IFrontOrderable,
    ISavedProgress, IHitDetectorProvider
  {
    /// <summary>
    /// Set in OnAwake and used in OnStart as the key in Battle.AffectableRegister, so it is valid
    /// before registration.
    /// </summary>
    public int InstanceId { get; private set; }
    public Assets.CodeBase.View.PlayerInput.Inputs Inputs;
    public HeroConductor Conductor;
    public HeroHitDetector HitDetector;
    public HpLossOverlay HpLossOverlay;
    public ImpConductor ImpConductor;
    public Transform DefendModePivot;
    public ShieldBehaviour Shield;
    public GameObject HeroTrigger;
    public Transform BodyNailedTransform;

    [SerializeField] private FxConfigContainer _fxConfig;
    public FxConfigContainer FxConfig => _fxConfig;

    public GameEntity HeroEntity;

    public int Order { get; } = 8;

    // provides hit detector ->

    public IHitDetector GetHitDetector() => HitDetector;

    /// <summary>
    /// Exposes Player as the affectable; HeroDamageTakenSound subscribes to DamageTaken through it.
    /// </summary>
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Affectable => Player;

    // provides appearance ->

    public Vector3 WorldPosition
    {
      get { return transform.position; }
      set { transform.position = value; }
    }

    public Transform Head;

    /// <summary>
    /// The setter replaces only x and y and keeps the current z.
    /// </summary>
    public Vector2 WorldPositionXY
    {
      get { return WorldPosition.XY(); }
      set { WorldPosition = new Vector3(value.x, value.y, WorldPosition.z); }
    }

    /// <summary>
    /// Read from the body renderer; assignments to this and SortingLayer are ignored.
    /// </summary>
    public int RendererOrder
    {
      get { return Conductor.BodyRenderer.sortingOrder; }
      set { }
    }

    public string SortingLayer
    {
      get { return Conductor.BodyRenderer.sortingLayerName; }
      set { }
    }

    Transform IAppearance.transform => transform;

    /// <summary>
    /// Sprite rect size with 40 added to y; a 100×200 sprite gives (100, 240).
    /// </summary>
    public Vector2 UnscaledSize => Conductor.BodyRenderer.sprite.rect.size.AddY(40f);
    public float Scale => 2;

    private GearController _gear;

    public HeroDefense HeroDefense { get; private set; }
    public HeroOffence HeroOffence { get; private set; }

    /// <summary>
    /// Offsets y by Scale × (UnscaledSize.y / 100) / 2; with UnscaledSize.y 240 that is 2 × 2.4 / 2
    /// = 2.4 below the transform.
    /// </summary>
    public Vector3 Bottom =>
      transform.position.AddY(-1 * Scale * (UnscaledSize.y / 100) / 2);

    public bool DamageValuesHidden => false;

    public bool EffectMessagesHidden => false;
    public bool EffectFxHidden => false;

    /// <summary>
    /// Sign of the conductor's x scale: 1 or -1, or 0 if that scale is 0.
    /// </summary>
    public int TurnDirection => Math.Sign(Conductor.transform.localScale.x);

    private SceneTextMaker _textMaker;
    private QuickBarController _quickBar;
    private HudContainer _hud;
    private CameraController _cameras;
    private InputService _inputService;
    private StickCursorModeStack _cursorModeStack;
    private RubberStickCursorMode _defenceCursorMode;

    private IPhysicsCast _physicsCast;
    private HeroStaminaConfig _heroStaminaConfig;
    private IHeroAttackService _heroAttackService;
    private IAttackInput _attackInput;

    public HeroStaminaConfig HeroStaminaConfig => _heroStaminaConfig;

    /// <summary>
    /// Method injection; the defence cursor mode is the binding with Id "DefendHero", and
    /// HeroEntity attaches it as its rubber mode.
    /// </summary>
    [Inject]
    private void Construct(
      GearController gear,
      SceneTextMaker textMaker,
      QuickBarController quickBar,
      HudContainer hud,
      CameraController cameras,
      InputService inputService,
      StickCursorModeStack cursorModeStack,
      [Inject(Id = "DefendHero")] RubberStickCursorMode defenceCursorMode,
      IPhysicsCast physicsCast,
      HeroStaminaConfig heroStaminaConfig,
      IHeroAttackService heroAttackService,
      IAttackInput attackInput)
    {
      _physicsCast = physicsCast;
      _defenceCursorMode = defenceCursorMode;
      _cursorModeStack = cursorModeStack;
      _gear = gear;
      _textMaker = textMaker;
      _quickBar = quickBar;
      _hud = hud;
      _cameras = cameras;
      _inputService = inputService;
      _heroStaminaConfig = heroStaminaConfig;
      _attackInput = attackInput;

      _heroAttackService = heroAttackService;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      InstanceId = GetInstanceID();
    }


    /// <summary>
    /// Inputs is built here, not in Construct, from the injected InputService. The entity is
    /// created before HeroDefense and HeroOffence, and those two objects must exist before the
    /// first Update.
    /// </summary>
    protected override void OnStart()
    {
      base.OnStart();
      Inputs = new Assets.CodeBase.View.PlayerInput.Inputs(_inputService);
      Battle.AffectableRegister[InstanceId] = this;

      HeroEntity = CreateHeroEntity();
      HeroEntity.AddStatusDisplay(_hud.StatusEffectBar);
      HeroEntity.AddBuildupDisplay(_hud.BuildupEffectsController);
      HeroDefense = new HeroDefense(Player, _gear, _inputService, _physicsCast, _cameras);
      HeroOffence = new HeroOffence(this, Player, _gear, _textMaker, _heroAttackService);
    }

    /// <summary>
    /// Copies the transform position to the entity first, so entity systems read this frame's
    /// position. If defence can no longer be held, the blocking animation is dropped.
    /// </summary>
    public override void Update()
    {
      UpdateWorldPositionOnEntity();

      HeroOffence.Update(Cursor.CursorPosition);

      if (HeroDefense.Defending && !HeroDefense.TryHoldDefence())
        Conductor.SetBlocking(false);
    }

    /// <summary>
    /// Target color that UnlockColor restores as the default.
    /// </summary>
    private readonly Color _baseColor = Color.white;
    private Color _currentDefaultColor = Color.white;
    
    /// <summary>
    /// When set, blocks SetColor and later TryLockColor calls but not SetDefaultColor or
    /// ResetToDefaultColor.
    /// </summary>
    private bool _colorLocked = false;

    /// <summary>
    /// Releases offence, the entity and Player before the base teardown runs.
    /// </summary>
    protected override void OnDestroying()
    {
      HeroOffence.CleanUp();
      HeroEntity.SafeDestroy();
      Player.Suspend();
      base.OnDestroying();
    }

    /// <summary>
    /// The first lock wins; further calls are ignored until UnlockColor. The color is applied
    /// before the flag is set.
    /// </summary>
    public void TryLockColor(Color color)
    {
      if (_colorLocked)
        return;
      _currentDefaultColor = color;
      ResetToDefaultColor();
      _colorLocked = true;
    }

    /// <summary>
    /// Only resets the stored default; the renderer keeps the locked tint until ResetToDefaultColor
    /// or SetColor runs.
    /// </summary>
    public void UnlockColor()
    {
      _colorLocked = false;
      _currentDefaultColor = _baseColor;
    }

    public void SetDefaultColor(Color color)
    {
      _currentDefaultColor = color;
      ResetToDefaultColor();
    }

    public void ResetToDefaultColor()
    {
      Conductor.SetColor(_currentDefaultColor);
    }

    /// <summary>
    /// Null means normal speed 1.0.
    /// </summary>
    public void SetForcedAnimationSpeed(float? speed)
    {
      Conductor.SetSpeed(speed ?? 1.0f);
    }

    public void SetDisabledAnimation(bool disabled)
    {
      Conductor.SetDisabled(disabled);
    }

    public void SetColor(Color color)
    {
      if (_colorLocked) return;
      Conductor.SetColor(color);
    }

    public override void CleanUp()
    {
      base.CleanUp();
      HeroOffence.CleanUp();
    }

    /// <summary>
    /// Builds the hero entity with Player as its affectable, this controller as appearance and
    /// front-orderable, the hitbox collider, the defence pivot and rubber cursor mode, and the
    /// isHero flag.
    /// </summary>
    private GameEntity CreateHeroEntity() =>
      CreateEntity.Empty()
       .AddAffectable(Player)
       .AddAffectableId(Player.Id)
       .AddFrontOrderable(this)
       .AddWorldPosition(WorldPosition)
       .AddHitDetector(HitDetector.HitBoxCollider)
       .AddAppearance(this)
       .AddPivotTransform(DefendModePivot)
       .AddRubberMode(_defenceCursorMode)
       .With(x => x.isHero = true);

    /// <summary>
    /// Writes only when the entity exists, is enabled and has a different position, so a destroyed
    /// entity is never touched.
    /// </summary>
    private void UpdateWorldPositionOnEntity()
    {
      if (HeroEntity?.isEnabled == true && HeroEntity.WorldPosition != WorldPosition)
      {
        HeroEntity.worldPosition.Value = WorldPosition;
      }
    }

    public Transform NailedFxParent() => BodyNailedTransform;

    public void LoadProgress(ProgressData progress)
    {
    }

    /// <summary>
    /// Saves the current scene name and position; LoadProgress above reads nothing back.
    /// </summary>
    public void UpdateProgress(ProgressData progress)
    {
      progress.World.PositionOnLevel = new PositionOnLevel(gameObject.scene.name,
        WorldPosition.AsVectorData());
    }

    /// <summary>
    /// The blocking animation starts only if HeroDefense accepts the activation.
    /// </summary>
    public void BringShield()
    {
      if (HeroDefense.TryActivateDefence())
        Conductor.SetBlocking(true);
    }

    /// <summary>
    /// Hides the shield and clears blocking without any check.
    /// </summary>
    public void HideShield()
    {
      HeroDefense.HideShield();
      Conductor.SetBlocking(false);
    }

    // --- MOVEMENT

    public bool MovementLockedByStopZone;
    public bool MovementLockedByDialogue;
    public bool MovementLockedByTrade;

    /// <summary>
    /// Step per DeltaMove call, multiplied by the direction's integer value. It is not scaled by
    /// Time.deltaTime, so distance per second depends on how often the call is made.
    /// </summary>
    private const float MoveSpeedDelta = 0.075f;

    /// <summary>
    /// Movement is allowed only when none of the three lock flags is set and no dialog is active.
    /// </summary>
    public bool CanMove => !MovementLockedByDialogue
                        && !MovementLockedByStopZone
                        && !MovementLockedByTrade
                        && !Game.HasActiveDialog;

    public bool DefenceMode { get; private set; }

    public event Action Moved;

    /// <summary>
    /// Returns early when an obstacle is within one unit. The camera window is re-aimed only when
    /// the direction differs from its current one. After the move, Moved fires and an item entity
    /// records this frame's walk time.
    /// </summary>
    public void DeltaMove(MoveDirection direction)
    {
      if (!CanMoveFurther(direction))
        return;

      float x = transform.position.x + ((int)direction * MoveSpeedDelta);

      if (_cameras.WindowDirection != direction)
        _cameras.WindowFollowPlayer(direction);

      Conductor.PlayWalking();
      transform.WorldX(x);
      Moved?.Invoke();

      CreateItemEntity.Empty().AddHeroWalkTime(Time.deltaTime);
    }

    /// <summary>
    /// Casts a 3D ray one unit ahead against camera boundaries plus the MovementBlock and TrapBlock
    /// layers. Forward checks right and every other direction checks left.
    /// </summary>
    private bool CanMoveFurther(MoveDirection dir)
    {
      int layersToCheck = Game.Camera.Boundaries.BoundariesLayerMask
                          | 1 << LayerMask.NameToLayer("MovementBlock")
                          | 1 << LayerMask.NameToLayer("TrapBlock");

      Vector3 start = WorldPosition;
      Vector3 checkDirection = (dir.Is(MoveDirection.Forward) ? Vector3.right : Vector3.left);

      DebugDrawRay(start, checkDirection * 1.0f, Color.green);
      return !Physics.Raycast(start, checkDirection, out RaycastHit _, 1f, layersToCheck);
    }

    /// <summary>
    /// Requests idle every physics step, while walking is requested in DeltaMove.
    /// </summary>
    public void FixedUpdate()
    {
      Conductor.PlayIdle();
    }

    public void StartAttacking()
    {
      _attackInput.ProcessFastAttackStart();
      Player.Attacking = true;
    }

    /// <summary>
    /// Returns the assigned value, so the result is always false.
    /// </summary>
    public bool StopAttacking() => Player.Attacking = false;

    /// <summary>
    /// Clears the fast-attack flag so a charged attack does not run alongside it.
    /// </summary>
    public void Charge()
    {
      Player.Attacking = false;
      HeroOffence.Charge(Cursor.CursorPosition);
    }

    /// <summary>
    /// Notifies the attack input before HeroOffence releases at the cursor.
    /// </summary>
    public void ReleaseCharge()
    {
      _attackInput.ReportChargeReleased();
      HeroOffence.ReleaseCharge(Cursor.CursorPosition);
    }

    // --- TARGETING

    public bool AttackAvailable() =>
      Game.Battle.HitsAvailable() && Selected.Targeting == null && Selected.TargetingItem == null;

    /// <summary>
    /// A selected item takes precedence over a selected spell; the cursor charge is discarded only
    /// when one of them was used.
    /// </summary>
    public void UseSelectedTargeting()
    {
      if (Selected.TargetingItem != null)
      {
        UseTargetingItem();
        Cursor.DiscardCharge();
      }
      else if (Selected.Targeting != null)
      {
        UseTargeting();
        Cursor.DiscardCharge();
      }
    }

    /// <summary>
    /// Pushes the defence cursor mode onto the stack, and StopDefenceMode removes it.
    /// </summary>
    public void StartDefenceMode()
    {
      DefenceMode = true;
      _cursorModeStack.Activate(_defenceCursorMode);
      Conductor.SetBlocking(true);
    }

    public void StopDefenceMode()
    {
      DefenceMode = false;
      _cursorModeStack.Deactivate(_defenceCursorMode);
      Conductor.SetBlocking(false);
    }

    /// <summary>
    /// Only Any and Target items are handled; other kinds leave the item selected. If no hits are
    /// available, it returns before using the item, so the item stays selected. Otherwise each
    /// effect is spawned at the cursor's world point, one item is used up and the selection is
    /// cleared.
    /// </summary>
    private void UseTargetingItem()
    {
      TargetingItem item = Selected.TargetingItem;

      switch (item.EffectTarget)
      {
        case EffectTarget.Any:
        case EffectTarget.Target:
          if (!Game.Battle.HitsAvailable())
            return;

          foreach (var description in item.Effects)
            CreateEffectEntity
             .AsEffect(description, Player,
                Camera.main.ScreenToWorldPoint(Cursor.CursorPosition),
                true);
          item.UseOne();
          Selected.TargetingItem = null;
          break;
      }
    }

    /// <summary>
    /// Applies the spell at the cursor's world point, charges TargetSpellCost stamina, then clears
    /// the selection.
    /// </summary>
    private void UseTargeting()
    {
      Selected.Targeting.Apply(Camera.main.ScreenToWorldPoint(Cursor.CursorPosition));
      Player.ReduceStamina(_heroStaminaConfig.TargetSpellCost);

      Selected.Targeting = null;
    }

    /// <summary>
    /// A zero duration selects the Debug.DrawRay overload without a duration.
    /// </summary>
    private static void DebugDrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0)
    {
      if (duration != 0f)
        Debug.DrawRay(start, dir, color, duration);
      else
        Debug.DrawRay(start, dir, color);
    }
  }
}
