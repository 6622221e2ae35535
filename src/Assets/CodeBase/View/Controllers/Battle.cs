/*
 * Tracks whether combat input is allowed and whether the pointer is over the battle area, and runs
 * the start and end of each battle. Enemies and affectable objects live in static dictionaries
 * shared by every instance. InitBattle raises BattleStarted and may start combat music.
 * ClearBattle checks for a boss, purges destroyed and cleanable enemies, resets the enemy pack and
 * camera zoom, raises BattleEnded, mutes the music and schedules the main theme one second later.
 * That pending switch is kept as a token, so a battle starting within that second can cancel it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.View.Abstract;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using Common;
using Common.Extensions;
using CodeBase.Common;
using Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Assets.CodeBase.View.Controllers
{
  public class Battle : ControllerBase, IPointerEnterHandler, IPointerExitHandler, IInitializable
  {
    /// <summary>
    /// Static, so entries outlive any single Battle. ClearBattle prunes only the controllers that
    /// report themselves destroyed.
    /// </summary>
    public static readonly Dictionary<int, MinionController> EnemyRegister =
      new Dictionary<int, MinionController>();

    public static readonly Dictionary<int, IAffectableContainer> AffectableRegister =
      new Dictionary<int, IAffectableContainer>();

    public Canvas PointerOverDetector;
    public GameObject HittableCollidePref;
    public bool HasBegan;

    public bool CombatAllowed { get; set; }
    public bool HasPointerOver;

    private EnemyPackController _enemyPack;
    private CameraController _cameras;
    private MusicService _musicService;
    private DelayToken _delayedMusicSwitch;

    private int _defaultSortingLayer;
    [SortingLayer] public int IgnoreDoorsSortingLayer;

    public event Action BattleStarted;
    public event Action BattleEnded;

    [Inject]
    private void Construct(
      EnemyPackController enemyPack,
      CameraController cameras,
      MusicService musicService
    )
    {
      _musicService = musicService;
      _enemyPack = enemyPack;
      _cameras = cameras;
    }

    /// <summary>
    /// _defaultSortingLayer is read here, so calling IgnoreLootAndDoors(false) before Initialize
    /// sets the detector to layer 0.
    /// </summary>
    public void Initialize()
    {
      GetComponentsInChildren<Follow>().ForEach(x => x.ToFollow = _cameras.Camera.transform);
      PointerOverDetector.worldCamera = _cameras.Camera.GameCamera;
      _defaultSortingLayer = PointerOverDetector.sortingLayerID;
    }

    /// <summary>
    /// A hit needs combat allowed and the pointer over the battle area, but not over a loot
    /// container or a lock. ShieldAvailable skips the loot and lock checks.
    /// </summary>
    public bool HitsAvailable()
    {
      if (!CombatAllowed) return false;
      if (LootContainerController.HasPointerOver) return false;
      if (Lock.HasPointerOver) return false;
      return HasPointerOver;
    }

    public bool ShieldAvailable()
    {
      if (!CombatAllowed) return false;
      return HasPointerOver;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      HasPointerOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      HasPointerOver = false;
    }

    public void InitBattle(AudioClip customTheme, bool playBattleTheme)
    {
      BattleStarted?.Invoke();
      HasBegan = true;

      // Without playBattleTheme, a pending main-theme switch from a recent ClearBattle is left
      // alone and still fires.
      if (playBattleTheme)
      {
        _musicService.PlayCombatTheme(customTheme);
        // Cancel the potential main theme switch coming from battle end
        CancelDelayedMusicSwitch();
      }
    }

    private void CancelDelayedMusicSwitch()
    {
      _delayedMusicSwitch.SafeDestroy();
      _delayedMusicSwitch = null;
    }

    public void ClearBattle()
    {
      // Checked before cleanup, because cleanup destroys the monsters whose Monster data decides
      // it. Destroyed or null controllers are skipped.
      var isBossBattle = EnemyRegister.Values.Any(x => !x.IsDestroyedOrNull() && (x.Monster?.IsBoss ?? false));

      CleanupDestroyed();
      CleanupRegisteredMonsters();
      ResetUncleanable();

      DeactivateEnemyPack();
      ResetCamera();

      BattleEnded?.Invoke();
      HasBegan = false;

      if (!isBossBattle)
      {
        _musicService.PlayCombatFinished();
      }

      // Mute runs in every case. The main theme follows after 1 s unless InitBattle cancels the
      // stored token first.
      _musicService.Mute();
      _delayedMusicSwitch =
        Delay.For(1f, SwitchMusicToMainTheme);
    }

    private void SwitchMusicToMainTheme()
    {
      _musicService.PlayMainTheme();
      _delayedMusicSwitch = null;
    }

    private void CleanupDestroyed()
    {
      // Keys are collected into an array first, because removing from a Dictionary while
      // enumerating it throws.
      int[] keys = EnemyRegister.Where(x => x.Value.Destroyed()).Select(x => x.Key).ToList().ToArray();

      foreach (int key in keys) EnemyRegister.Remove(key);
    }

    private static void CleanupRegisteredMonsters()
    {
      // Runs CleanUp(true) on monsters not flagged DontDestroyOnBattleCleanup. This method does
      // not remove their entries from EnemyRegister.
      List<MinionController> cleanableMonsters = CleanableOnBattleEnd();

      foreach (MinionController monster in cleanableMonsters)
        monster.CleanUp(true);
    }

    private static void ResetUncleanable()
    {
      // Flagged monsters survive the end of the battle and only have their statuses cleared.
      List<MinionController> cleanableMonsters = UncleanableOnBattleEnd();

      foreach (MinionController monster in cleanableMonsters)
        monster.CleanStatuses();
    }

    private static List<MinionController> CleanableOnBattleEnd()
    {
      return EnemyRegister.Values.Where(x => !x.DontDestroyOnBattleCleanup).ToList();
    }

    private static List<MinionController> UncleanableOnBattleEnd()
    {
      return EnemyRegister.Values.Where(x => x.DontDestroyOnBattleCleanup).ToList();
    }

    private void DeactivateEnemyPack()
    {
      _enemyPack.Deactivate();
      _enemyPack.ActivePack.Clear();
    }

    private void ResetCamera()
    {
      _cameras.OrthographicZoom.Reset();
    }

    public void IgnoreLootAndDoors(bool ignore)
    {
      if (PointerOverDetector == null) return;

      // The detector canvas moves to IgnoreDoorsSortingLayer while ignoring, and back to the layer
      // captured in Initialize otherwise.
      PointerOverDetector.sortingLayerID = ignore ? IgnoreDoorsSortingLayer : _defaultSortingLayer;
    }
  }
}
