/*
 * Provides the shared lock behaviour for doors and similar objects: locked state, key, lock reason
 * and seen state. It saves these per location under the object's UniqueId and restores them.
 * Subclasses supply the visuals through SetVisualsLocked. Each frame, the lock checks whether it
 * has become visible to the UI camera, marks it Seen once, and raises BecameSeen. It also builds
 * the unlock and lock messages and plays their sounds.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.Controllers.Hero;
using Data;
using Data.Services;
using Infrastructure.Dialogs;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using Sound;
using System;
using UnityEngine.Events;
using View.Components;
using View.Controllers.Items;
using View.Controllers.Locations;
using View.SceneText;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public abstract class Lock : ControllerBase, ISavedProgress, ISavedProgressReader
  {
    public event Action LockedChanged;
    public event Action BecameSeen;

    /// <summary>
    /// This flag is static, so it is shared by every lock: any hovered lock sets it.
    /// </summary>
    public static bool HasPointerOver;

    public bool OpenedOnce { get; set; } = false;
    /// <summary>
    /// This records whether this instance set HasPointerOver, so OnDisabled clears the static flag
    /// only for the lock that set it.
    /// </summary>
    protected bool _pointerOver;
    public ItemPrototypeId Key = ItemPrototypeId.SmallKey;
    public bool Locked;
    public float ActiveDistanceToPlayer = 2f;
    public bool OpensWithoutKey;
    public DoorLockReason LockReason;
    public SpriteFX OpenFx;
    public UniqueId UniqueId;
    public CheckRectTransformVisible VisibleCheck;
    public bool Seen;
    public bool Hidden;

    public OpenedEvent Opened;
    protected IProgressService ProgressService;

    protected LocationContainer Location;
    protected SceneTextMaker SceneTextMaker;
    protected CameraController GameCamera;
    protected HeroController Hero;
    protected Battle Battle;
    protected Inventory Inventory;
    protected ISoundService Sounds;

    [Inject]
    private void Construct(HeroController heroController, LocationContainer location, SceneTextMaker sceneTextMaker, CameraController gameCamera, Battle battle, Inventory inventory, IProgressService progressService, ISoundService sounds)
    {
      ProgressService = progressService;
      Hero = heroController;
      Location = location;
      SceneTextMaker = sceneTextMaker;
      GameCamera = gameCamera;
      Battle = battle;
      Inventory = inventory;
      Sounds = sounds;
    }

    protected override void OnAwake()
    {
      base.OnAwake();

      // The inspector reference is used when assigned. Otherwise the component on this object is
      // used.
      if (UniqueId == null)
        UniqueId = GetComponent<UniqueId>();
    }

    protected override void OnStart()
    {
      // The lock registers for progress before drawing its visuals, so the first frame matches the
      // inspector's Locked value.
      ProgressService.Register(this);
      SetVisualsLocked(Locked);
    }

    public void LoadProgress(ProgressData progress)
    {
      bool wasLocked = Locked;

      string id = GetComponent<UniqueId>().Id;

      // If there is no saved entry, the inspector values are kept.
      if (progress.DungeonData.GetDungeonState(Location.LocationName).DoorStateById.TryGetValue(id, out DoorState doorState))
      {
        Locked = doorState.Locked;
        Key = doorState.Key;
        Seen = doorState.Seen;
      }

      // Visuals are redrawn only when Locked actually changed. Loading the same state does nothing
      // visible.
      if (wasLocked && !Locked)
        SetVisualsLocked(false);

      if (!wasLocked && Locked)
        SetVisualsLocked(true);
    }

    public void UpdateProgress(ProgressData progress)
    {
      string id = GetComponent<UniqueId>().Id;
      // Each save overwrites this lock's entry with its current values.
      progress.DungeonData.GetDungeonState(Location.LocationName).DoorStateById[id] = new DoorState()
      {
        Locked = Locked,
        Key = Key,
        Seen = Seen
      };
    }

    public override void Update()
    {
      if (!VisibleCheck || !GameCamera)
        return;

      // Seen is set once only, and never while hidden. After that, BecameSeen is not raised again.
      if (Seen == false && Hidden == false)
      {
        if (VisibleCheck.IsVisible(GameCamera.UICamera))
        {
          Seen = true;
          BecameSeen?.Invoke();
        }
      }
    }

    public virtual void Unlock()
    {
      Locked = false;

      // The key prototype is passed only for locks that need a key. A keyless unlock always shows
      // the plain message.
      ShowUnlockMessage(OpensWithoutKey == false ? Repo.Items.GetOriginalPrototype((int)Key) : null);
      LockedChanged?.Invoke();
    }

    public virtual void UnlockAndOpen()
    {
      Opened?.Invoke();
      OpenedOnce = true;
    }

    protected override void OnDisabled()
    {
      base.OnDisabled();

      if (_pointerOver)
      {
        _pointerOver = false;
        HasPointerOver = false;
      }
    }
    public virtual void SetVisualsLocked(bool locked)
    { }

    protected virtual void ShowUnlockMessage(Item keyPrototype)
    {
      // Only a quest-item key produces the message that names the key. Ordinary keys get the
      // generic unlocked text.
      string message = keyPrototype != null && keyPrototype.QuestItem ? string.Format("SceneMessag/UnlockedBy".LocalizeOrWarnAndUseTerm(), keyPrototype.Name) : "SceneMessag/Unlocked".LocalizeOrWarnAndUseTerm();
      Sounds.SoundUI.Play(GeneralSoundClip.Unlocked);
      SceneTextMaker.ObjectMessage(message, UnityEngine.Color.yellow, transform.position);
    }
    public void LockWithAKey(ItemPrototypeId key, bool showMessage = false)
    {
      Locked = true;
      // Locking with a key also clears OpensWithoutKey, so a click then requires the key.
      OpensWithoutKey = false;
      Key = key;
      LockedChanged?.Invoke();
      SetVisualsLocked(true);

      if (showMessage)
        SceneTextMaker.ObjectMessage(LockMessage(), UnityEngine.Color.red, transform.position);
    }
    protected bool PlayerHasKey()
    {
      return Inventory.Contains(Key);
    }

    protected bool IsPlayerTooFar()
    {
      // Only horizontal distance counts. With the default of 2, a hero exactly 2 units away is
      // already too far.
      return transform.position.XDistanceTo(Hero.WorldPosition) >= ActiveDistanceToPlayer;
    }
    protected string LockMessage()
    {
      // Each branch plays its own sound as a side effect. Any reason not listed falls through to
      // the plain locked sound and text.
      switch (LockReason)
      {
        case DoorLockReason.Locked:
          bool isQuestItem = Repo.Items.GetOriginalPrototype((int)Key)?.QuestItem ?? false;
          Sounds.SoundUI.Play(GeneralSoundClip.Locked);
          return isQuestItem ? "SceneMessag/LockedWithKey".LocalizeOrWarnAndUseTerm() : "SceneMessag/Locked".LocalizeOrWarnAndUseTerm();
        case DoorLockReason.OpensFromOtherSide:
          Sounds.SoundUI.Play(GeneralSoundClip.NotOpenedThisSide);
          return "SceneMessag/OpensFromOtherSide".LocalizeOrWarnAndUseTerm();
        case DoorLockReason.CurrentlyNotOperable:
          Sounds.SoundUI.Play(GeneralSoundClip.NotOperable);
          return "SceneMessag/CurrentlyNotOperable".LocalizeOrWarnAndUseTerm();
      }

      Sounds.SoundUI.Play(GeneralSoundClip.Locked);
      return "SceneMessag/Locked".LocalizeOrWarnAndUseTerm();
    }
  }
}
