/*
 * Makes a clickable door that moves the hero to a linked exit door. A click checks for dialogs,
 * battle, death, distance and hidden state in that order, then traverses, opens with or without a
 * key, or shows the lock message. To traverse, the door disables input and waits BlackoutDelay.
 * Under a blackout it then finds the exit in the location's door schema through the shared
 * DoorRegistry, moves the hero and camera there, and may activate or open the exit.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Fx;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.View.Controllers.Hero;
using Common;
using Gameplay.Dungeon;
using Infrastructure.Identifiers;
using Infrastructure.InputService;
using Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Zenject;
using MoveDirection = Assets.CodeBase.View.PlayerInput.Commands.MoveDirection;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class Door : Lock, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
  {
    public int DoorId { get; set; }
    public Transform PlayerPivotTransform;
    public GraphicRaycaster GraphicRaycaster;
    public Canvas Canvas;
    /// <summary>
    /// The getter returns the cached door, or else fetches it from the serialized game object and
    /// caches it. The setter keeps both fields in step, and assigning null clears both.
    /// </summary>
    public Door Exit
    {
      get
      {
        if (_exit != null)
          return _exit;

        if (_exit == null && _exitGameObject != null)
          return _exit = _exitGameObject.GetComponent<Door>();

        return null;
      }

      set
      {
        _exit = value;
        _exitGameObject = _exit != null ? _exit.gameObject : null;
      }
    }
    public GameObject Hover;
    public GameObject Bottom;
    public bool OpensExit;
    public bool SetExitActive;
    [SerializeField] [HideInInspector] private GameObject _exitGameObject;
    [SerializeField] [HideInInspector] private Door _exit;
    public SpriteFX TraverseFX;
    public float BlackoutDelay;
    public MoveDirection ForceCameraDirection;
    public Light[] ActivatesLights;
    public Light[] DeactivatesLights;

    private DoorRegistry _registry;
    private Sound.ISoundService _sounds;
    private bool _traversing;
    private IFxService _gameFx;
    private EnemyPackController _enemyPack;
    private InputService _inputService;

    [Inject]
    private void Construct(EnemyPackController pack, IFxService gameFx, Battle battle, DoorRegistry registry, ISoundService sounds, InputService inputService)
    {
      _inputService = inputService;
      _registry = registry;
      _gameFx = gameFx;
      _enemyPack = pack;
      // Registering at injection lets EnsureExitFromSchema look this door up by id later.
      _registry.Register(this);
      _sounds = sounds;
    }

    protected override void OnStart()
    {
      base.OnStart();
      Canvas.worldCamera = GameCamera.Camera.GameCamera;
      // DoorId appears only in the missing-exit error log.
      DoorId = Player.Dungeon.NextDoorId();
    }

    public override void Update()
    {
      base.Update();

      bool showingLoot = _inputService.HighlightLoot;

      // The canvas raycaster is switched off while traversing, while hidden, while any pack enemy
      // is active, or while loot is highlighted. This keeps the door's UI from being raycast at
      // those times.
      GraphicRaycaster.enabled = !_traversing && !Hidden && _enemyPack.ActivePack.Count == 0 && !showingLoot;
    }

    public override void UnlockAndOpen()
    {
      base.UnlockAndOpen();
      Unlock();

      // An inactive door jumps straight to the open frame instead of playing OpenFx.
      if (gameObject.activeInHierarchy)
        OpenFx.Play();
      else
        SetVisualsLocked(false);
    }

    /// <summary>
    /// Hero input stays disabled from here until the blackout's second callback re-enables it.
    /// Setting _traversing also turns the raycaster off in Update until the warp finishes.
    /// </summary>
    public void Traverse()
    {
      _sounds.SoundUI.Play(GeneralSoundClip.EnteredDoor);
      Hero.Inputs.Disable();
      PlayTraverseFx();
      _traversing = true;
      Delay.For(BlackoutDelay, BlackoutAndTraverse);
    }

    public void SetHidden(bool hide)
    {
      Hidden = hide;
    }
    public override void SetVisualsLocked(bool locked)
    {
      if (locked)
        OpenFx.SetFirstFrame();
      else
        OpenFx.SetLastFrame();
    }
    private void UnlockAndWithdrawKey()
    {
      Inventory.TakeItem(Key);
      UnlockAndOpen();
    }
    private void BlackoutAndTraverse()
    {
      float smoothness = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.HorizontalFollowSmoothness;

      _gameFx.ShowBlackout(() =>
      {
        // The exit must be resolved before any Exit member is read below. If the schema has no
        // entry, Exit keeps its previous value.
        EnsureExitFromSchema();

        GameCamera.PrepareForInstantWarp();
        SwitchLightsOnExit();

        // The hero is placed before the camera warps, so WarpToHero targets the exit's pivot.
        Hero.WorldPositionXY = Exit.PlayerPivotTransform.position;
        GameCamera.WarpToHero();
        ResetCameraWindowOnExit();

        // Activating the exit first means that, when OpensExit applies, the exit's UnlockAndOpen
        // sees an active object and plays its animation.
        if (SetExitActive && !Exit.gameObject.activeSelf)
          Exit.gameObject.SetActive(true);

        if (OpensExit && Exit.Locked)
          Exit.UnlockAndOpen();

        // Clearing the flag lets Update turn the raycaster back on.
        _traversing = false;

      }, () =>
      {
        Hero.Inputs.Enable();
      }, 0.3f);
    }
    /// <summary>
    /// These are the lights listed on the exit door, not on this one. A null or empty array is
    /// skipped.
    /// </summary>
    private void SwitchLightsOnExit()
    {
      if (!Exit.ActivatesLights.IsNullOrEmpty())
        Exit.ActivatesLights.ForEach(x => x.SafeActivateGameObject());

      if (!Exit.DeactivatesLights.IsNullOrEmpty())
        Exit.DeactivatesLights.ForEach(x => x.SafeDeactivateGameObject());
    }
    private void PlayTraverseFx()
    {
      if (TraverseFX != null)
        TraverseFX.Play();
    }
    private void ResetCameraWindowOnExit()
    {
      // If the exit has no forced direction, the camera window is reset with false.
      if (Exit.ForceCameraDirection != MoveDirection.None)
      {
        GameCamera.ResetCameraWindow(Exit.ForceCameraDirection);
      }
      else
      {
        GameCamera.ResetCameraWindow(false);
      }
    }
    private void EnsureExitFromSchema()
    {
      // The key is this door's UniqueId. The value is the id the registry uses to find the exit
      // door.
      if (Location.DoorsSchema.DoorExitByGuid.TryGetValue(GetComponent<UniqueId>().Id, out string exitId))
      {
        Debug.Log("Exit found with Id " + exitId);
        Exit = _registry.Get(exitId);
      }
      else
      {
        Debug.LogError($"Exit not found for {DoorId}", this);
      }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
      // Hover sets both the static flag shared by all locks and this instance's flag. OnDisabled
      // uses the instance flag to clear the static one.
      if (Hidden || Game.HasActiveDialog)
        return;

      HasPointerOver = true;
      _pointerOver = true;

      if (Hover)
      {
        Hover.SetActive(true);
      }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
      // Only Hidden blocks this, not an active dialog, so a hover that began before a dialog still
      // clears.
      if (Hidden)
        return;

      HasPointerOver = false;
      _pointerOver = false;

      if (Hover)
      {
        Hover.SetActive(false);
      }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
      if (Game.HasActiveDialog || Battle.HasBegan || Player.IsDead)
        return;

      // The distance check runs before the hidden check, so a hidden door that is too far still
      // shows the too-far message.
      if (IsPlayerTooFar())
      {
        _sounds.SoundUI.Play(GeneralSoundClip.TooFar);
        SceneTextMaker.ObjectMessage("SceneMessag/TooFar".LocalizeOrWarnAndUseTerm(), Color.red, transform.position);
        return;
      }

      if (Hidden)
        return;

      if (!Locked)
      {
        Traverse();
      }
      else
      {
        // Opening a keyless locked door does not traverse. Passing through takes a second click
        // once it is unlocked.
        if (OpensWithoutKey)
        {
          UnlockAndOpen();
        }
        else
        {
          if (PlayerHasKey())
          {
            UnlockAndWithdrawKey();
          }
          else
          {
            // LockMessage also plays the matching lock sound.
            SceneTextMaker.ObjectMessage(LockMessage(), Color.red, transform.position);
          }
        }
      }
    }
  }
}
