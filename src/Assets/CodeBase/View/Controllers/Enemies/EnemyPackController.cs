/*
 * Spawns a battle's enemy pack on spot transforms, tracks its living members in ActivePack, and
 * ends the battle once none remain. SetUpPack moves the pack, resets or overrides the spot
 * positions and builds each monster on a spot; registering a monster subscribes to its damage and
 * death events. EnterBattle activates the members, runs the PackCoordinator and starts the Battle
 * if it has not begun. On each death the minion leaves ActivePack and is destroyed a frame later,
 * and an emptied pack triggers ExitBattleDefeated on the next frame. A spot's index sets the
 * sorting order and layer of the monster placed there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.UI.UIControls;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.View.Controllers.Enemies.Death;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.UI.StatusEffects;
using Common.Extensions;
using Gameplay.Combat.Attacks;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Enemies {
  public class EnemyPackController : ControllerBase, IPackController {
    /// <summary>
    /// Each spot index adds this much sorting order; e.g. spot 2 gives order 10.
    /// </summary>
    public const int SlotOrderDifference = 5;
    private const int FrontEnemyUIOrder = 2;
    private const int DefaultEnemyUIOrder = 0;

    private static readonly List<string> SortingLayers = new() {
      "Monsters1", "Monsters2", "Monsters3", "Monsters4", "Monsters5"
    };

    private Vector3[] _defaultSpotLocalPositions;
    public MinionController EnemyPref;
    public Transform[] EnemySpots;
    public StatBar HpBarPref;
    public StatBar BossHpBarPref;
    public StatusEffectsController EnemyStatusEffectsPrefab;
    public GameObject DeathFx;
    public PackCoordinator Coordinator;
    /// <summary>
    /// These pools are static and are recreated by every OnAwake, so all controllers share the
    /// pools made by the most recent one.
    /// </summary>
    public static ObjectPool<GoldContainerController> GoldLootContainerPool;
    public static ObjectPool<ItemLootContainerController> ItemLootContainerPool;
    public GameObject GoldLootContainerPref;
    public GameObject ItemLootContainerPref;
    private PlayerMoveLockWatcher _playerMoveLockWatcher;
    private Battle _battle;
    private IEnemyDeathService _deathService;
    public string ActiveBattleId { get; set; }
    public Locations.StopZone ActiveStopZone { get; set; }
    public List<IGameMonster> ActivePack { get; private set; }

    [Inject]
    private void Construct(Battle battle, HeroController hero, CameraController camera, IEnemyDeathService deathService) {
      _deathService = deathService;
      _battle = battle;
    }

    protected override void OnAwake() {
      base.OnAwake();
      Coordinator = new PackCoordinator(this);
      ActivePack = new List<IGameMonster>();
      GoldLootContainerPool = PoolFactory.Create<GoldContainerController>("goldPool", GoldLootContainerPref);
      ItemLootContainerPool = PoolFactory.Create<ItemLootContainerController>("itemLootPool", ItemLootContainerPref);
      // The authored spot positions are kept so that ResetSpotPositions can undo overrides from an
      // earlier SetUpPack.
      _defaultSpotLocalPositions = EnemySpots.Select(x => x.localPosition).ToArray();
      _playerMoveLockWatcher = new PlayerMoveLockWatcher();
    }

    public event Action<MonsterKilledArgs> MonsterKilled;
    public event Action<string> Defeated;

    public override void Update() {
      _playerMoveLockWatcher.Watch();
      Coordinator.Update();
    }

    public void SetUpPack(
      List<Monster> pack, Vector3 worldPos, bool turned, Transform[] spotPositions = null
    ) {
      StopAllCoroutines();
      transform.position = worldPos;
      ResetSpotPositions();
      if (!spotPositions.IsNullOrEmpty()) {
        SetSpotPositions(spotPositions);
      }

      // Spots wrap around: with 5 spots, the sixth monster also goes to spot 0.
      for (int i = 0; i < pack.Count; i++) {
        SetupRegistered(pack[i], EnemySpots[i % EnemySpots.Length], turned);
      }
    }

    public void EnterBattle(string battleId, AudioClip customTheme = null, bool playBattleTheme = true) {
      ActiveBattleId = battleId;
      Activate();
      Coordinator.Run();
      // Members are activated before they get EnteredBattle, and the Battle is initialised only
      // when it has not begun yet.
      ActivePack.ForEach(x => x.EnteredBattle());
      if (!_battle.HasBegan) {
        _battle.InitBattle(customTheme, playBattleTheme);
      }
    }

    public MinionController SetupRegistered(Monster monster, Transform at, bool turned)
      => SetupUnregistered(monster, at, turned, true).Then(Register);

    public MinionController SetupRegisteredAndActivate(Monster monster, Transform at, bool turned, bool adjustOrder)
      => SetupUnregistered(monster, at, turned, adjustOrder).Then(Register).Then(x => {
        x.Activate();
        return x;
      });

    /// <summary>
    /// The new controller is created under the spot and zeroed there, receives its Monster and
    /// facing, and then gets its order and layer from the spot through AdjustOrder.
    /// </summary>
    public MinionController SetupUnregistered(Monster monster, Transform at, bool turned, bool adjustOrder)
      => InstantiatePrefab(monster, at).With(x => x.transform.localPosition = Vector3.zero)
        .SetMonster(monster).Turn(turned).Then(AdjustOrder, at, adjustOrder);

    /// <summary>
    /// The monster's own prefab wins; otherwise the default EnemyPref is used, and both go through
    /// Injected.Instantiate.
    /// </summary>
    private MinionController InstantiatePrefab(Monster monster, Transform at) =>
      monster.Prefab != null
        ? Injected.Instantiate(monster.Prefab, at).GetComponent<MinionController>()
        : Injected.Instantiate(EnemyPref, at);

    public MinionController Register(MinionController controller) {
      if (!ActivePack.Contains(controller)) {
        ActivePack.Add(controller);
      }

      controller.RegisterInBattle();
      SubscribeMonsterEvents(controller);
      return controller;
    }

    public MinionController PlaceOnSpot(MinionController gameMonster, Transform at, bool positionStays = false) {
      gameMonster.transform.SetParent(at);
      if (!positionStays) {
        // A local z of 1 is used rather than 0, unless the caller keeps the current position.
        gameMonster.transform.localPosition = new Vector3(0, 0, 1);
      }

      return gameMonster;
    }

    /// <summary>
    /// A spot counts as vacant when no pack member is parented to it; the result is null when every
    /// spot is taken.
    /// </summary>
    public Transform VacantSpot() => EnemySpots.FirstOrDefault(x => MonsterAt(x) == null);

    public bool IsSpotVacant(Transform spot) => MonsterAt(spot) == null;

    public IEnumerable<Transform> VacantSpots() => EnemySpots.Where(x => MonsterAt(x) == null);

    public bool HasVacantSpot() => EnemySpots.Any(x => MonsterAt(x) == null);

    public void ResetSpotPositions() {
      for (var i = 0; i < EnemySpots.Length; i++) {
        if (EnemySpots[i] != null) {
          EnemySpots[i].localPosition = _defaultSpotLocalPositions[i];
        }
      }
    }

    public void KillActivePack() {
      var count = ActivePack.Count;
      // Walks from the end, so members removed from ActivePack during the loop don't shift indices
      // still to be visited.
      while (count-- > 0) {
        ActivePack[count].KillMonster();
      }

      ClearDestroyedMinions();
    }

    public void StunActivePack() {
      var count = ActivePack.Count;
      while (count-- > 0) {
        // Only MinionController members are interrupted and staggered; other IGameMonster types
        // are skipped.
        if (ActivePack[count] is MinionController minion) {
          minion.Monster.Interrupt();
          minion.Stagger();
        }
      }
    }

    public void Activate() {
      foreach (IGameMonster gameMonster in ActivePack) {
        gameMonster.Activate();
      }
    }

    public void Deactivate() {
      foreach (IGameMonster gameMonster in ActivePack) {
        gameMonster.Deactivate();
      }

      // Clearing the stop zone and battle id lets the next EnterBattle start fresh.
      ActiveStopZone?.ReleaseMovement();
      ActiveStopZone = null;
      ActiveBattleId = null;
    }

    /// <summary>
    /// A spot not found in EnemySpots gives -1, which is clamped to 0, so it is treated like spot
    /// 0.
    /// </summary>
    public int MonsterOrderFor(Transform spot) => EnemySpots.IndexOf(spot).ZeroIfNegative() * SlotOrderDifference;

    /// <summary>
    /// Spot 0 maps to Monsters1 and spot 4 to Monsters5; index 5 or higher falls back to Monsters0.
    /// </summary>
    public string MonsterLayerFor(Transform spot) {
      var spotOrder = EnemySpots.IndexOf(spot).ZeroIfNegative();
      return SortingLayers.Count <= spotOrder
        ? "Monsters0"
        : SortingLayers[spotOrder];
    }

    public void ExitBattleDefeated() {
      Coordinator.Stop();
      ActiveStopZone?.ReleaseMovement();
      // Listeners and the defeated-battles record receive the id before it is nulled below.
      Defeated?.Invoke(ActiveBattleId);
      Player.GameData.Battles.AddDefeated(ActiveBattleId);
      _battle.ClearBattle();
      ActiveBattleId = null;
    }

    public void ForceCheckBattleFinish() {
      if (_battle.HasBegan && !ActivePack.Any()) {
        // Deferred by a frame, as on the death path, and only when a battle is running with an
        // empty pack.
        global::Common.Delay.OneFrameWithCoroutine(ExitBattleDefeated);
      }
    }

    /// <summary>
    /// Spot world positions are copied from the given transforms; extras beyond EnemySpots.Length
    /// are logged and ignored.
    /// </summary>
    private void SetSpotPositions(Transform[] spotPositions) {
      if (spotPositions.Length > EnemySpots.Length) {
        Debug.LogError("Trying to set more spot positions than Enemy Pack supports.");
      }

      var count = Math.Min(spotPositions.Length, EnemySpots.Length);
      for (var i = 0; i < count; i++) {
        EnemySpots[i].position = spotPositions[i].position;
      }
    }

    private MinionController AdjustOrder(MinionController gameMonster, Transform spot) {
      int order = MonsterOrderFor(spot);
      string layer = MonsterLayerFor(spot);
      return gameMonster.AdjustOrder(order, layer);
    }

    private IGameMonster MonsterAt(int spotIndex)
      => ActivePack.Find(gameMonster => gameMonster.transform.parent == EnemySpots[spotIndex]);

    private IGameMonster MonsterAt(Transform spot)
      => ActivePack.Find(gameMonster => gameMonster.transform.parent == spot);

    private void ProcessMonsterDeath(MonsterKilledArgs args, MinionController minion) {
      // A death can blow the enemy up only if the last damage source allows it; with no source,
      // this is false.
      _deathService.PlayDeath(minion, args.LastDamageSource?.CanBlowUpEnemy ?? false);
      ActivePack.Remove(minion);
      // Destruction waits one frame, and the null check skips a minion already destroyed by then.
      global::Common.Delay.OneFrameWithCoroutine(() => {
        if (minion != null) {
          Destroy(minion.gameObject);
        }
      });
      // MonsterKilled is raised after removal, so listeners see the pack without this minion.
      MonsterKilled?.Invoke(args);
      ClearDestroyedMinions();
      if (!ActivePack.Any()) {
        global::Common.Delay.OneFrameWithCoroutine(ExitBattleDefeated);
      }
    }

    private void ClearDestroyedMinions() {
      // Runs backwards so that removals don't skip entries; it drops members that Unity has
      // destroyed but that are still listed.
      for (var i = ActivePack.Count - 1; i >= 0; i--) {
        if (ActivePack[i].IsDestroyedOrNull()) {
          ActivePack.Remove(ActivePack[i]);
        }
      }
    }

    private void SubscribeMonsterEvents(MinionController controller) {
      // Both handlers capture this controller, so any damage brings its UI forward and its death
      // runs ProcessMonsterDeath for it.
      controller.Monster.DamageTaken += e => FrontHitEnemyUI(controller);
      controller.MonsterKilled += e => ProcessMonsterDeath(e, controller);
    }

    private void FrontHitEnemyUI(IGameMonster gameMonster) {
      if (gameMonster.EnemyUI == null) {
        return;
      }

      // Returns early when this UI is already in front, so repeated hits on the same monster skip
      // the loop.
      if (gameMonster.EnemyUI.UICanvas.sortingOrder == FrontEnemyUIOrder) {
        return;
      }

      gameMonster.EnemyUI.UICanvas.sortingOrder = FrontEnemyUIOrder;
      // Every other member with a UI drops back to order 0, leaving only the last-hit monster's UI
      // in front.
      foreach (IGameMonster activeMonster in ActivePack) {
        if (gameMonster == activeMonster || !activeMonster.EnemyUI) {
          continue;
        }

        activeMonster.EnemyUI.UICanvas.sortingOrder = DefaultEnemyUIOrder;
      }
    }
  }
}
