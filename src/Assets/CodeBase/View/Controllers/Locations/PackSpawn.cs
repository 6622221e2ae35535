/*
 * Starts an enemy pack encounter when the player's trigger collider enters TriggerZone.
 * SetupAndSpawn turns and shifts the spawn point to face the hero, activates StopZone and hands
 * the monster list to EnemyPackController. With a PackFollowingHero component, battle starts at
 * once; without one, the PushHeroToStopZone coroutine first walks the hero into the stop zone.
 * Subscriptions to the pack's Defeated event and the battle's BattleEnded event are added per
 * encounter and removed together in BattleEnded. Unique packs mark themselves Cleared on defeat,
 * which keeps the trigger disabled after loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Core.Parallax;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using Infrastructure.Identifiers;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class PackSpawn : SpawnPoint
  {
    /// <summary>
    /// Raised at the end of SetupAndSpawn.
    /// </summary>
    public Action Triggered;
    /// <summary>
    /// Raised for every Defeated event the pack sends while subscribed, whatever its battle id.
    /// </summary>
    public Action Defeated;
    public MonsterTypeId[] Monsters;
    public BoxCollider2D TriggerZone;
    public StopZone StopZone;
    public bool Unique;
    public Transform[] SpotPositions;
    public AudioClip CustomTheme;

    private const string SpawnSpotMarker = "SpawnSpotMarker";

    private LocationContainer _location;
    private EnemyPackController _enemyPack;
    private Battle _battle;
    private HeroController _hero;
    private ITime _time;

    private IList<MonsterTypeId> MonsterTypes = ItemEnumExtensions.Values<MonsterTypeId>();
    private bool _isBossPack;
    private bool _isPackFollowingHero;
    public bool PlayBattleTheme = true;
    /// <summary>
    /// Taken from the UniqueId component in OnAwake; it is passed to EnterBattle as the battle id,
    /// and OnDefeated compares against it.
    /// </summary>
    public string Id { get; set; }
    /// <summary>
    /// Guards WatchBattleEnd so BattleEnded is subscribed only once per encounter.
    /// </summary>
    public bool Active { get; set; }

    [Inject]
    private void Construct(
      ParallaxGrip grip,
      LocationContainer location,
      EnemyPackController enemyPack,
      Battle battle,
      HeroController hero,
      ITime time)
    {
      _time = time;
      _location = location;
      _enemyPack = enemyPack;
      _battle = battle;
      _hero = hero;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      Id = GetComponent<UniqueId>().Id;
    }

    protected override void OnStart()
    {
      base.OnStart();
      _location.RegisterSpawnPoint(this);
      StopZone.gameObject.SetActive(false);
      // Cached once; adding or removing PackFollowingHero after Start has no effect.
      _isPackFollowingHero = GetComponent<PackFollowingHero>() != null;
    }

    public override void Respawn()
    {
      // Re-arms the encounter without checking Cleared.
      TriggerZone.enabled = true;
      StopZone.Reset();
    }

    protected override void OnDestroying()
    {
      _location.UnregisterSpawnPoint(this);
      base.OnDestroying();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
      if (!TriggerZone.enabled)
        return;
      if (collision.IsOfLayer(Layers.PlayerTrigger))
        SetupAndSpawn();
    }

    public void SetupAndSpawn()
    {
      // Update Start position;
      bool heroLeft = transform.localScale.x < 0;
      // heroLeft reflects this point's own mirroring, and pointLeft is true when the point lies
      // left of the hero; when the two differ, the point is flipped and shifted.
      bool pointLeft = transform.position.x - _hero.WorldPosition.x < 0;
      if (heroLeft != pointLeft)
      {
        transform.ScaleX(-transform.localScale.x);
        float triggerSign = pointLeft ? -1 : 1;
        // Example: a trigger 3 wide with offset.x 1 gives 3*2 + 0.5 = 6.5, so the point moves 6.5
        // units left when it lies left of the hero and 6.5 right otherwise.
        float offset = TriggerZone.size.x * 2f + (TriggerZone.offset.x / 2);
        transform.WorldX(transform.position.x + offset * triggerSign);
      }

      // Setup start position
      StopZone.gameObject.SetActive(true);
      // Without a following component, the coroutine enters battle after the walk; with one,
      // battle starts further down right away.
      if (!_isPackFollowingHero)
        StartCoroutine(PushHeroToStopZone());

      // Setup Pack
      TriggerZone.enabled = false;
      // Facing and position are read after the flip above, so the pack spawns on the adjusted
      // side; TriggerZone was disabled just before, so a second entry cannot start another pack.
      _enemyPack.SetUpPack(MonstersFromRepo().ToList(), transform.position, transform.localScale.x < 0,
        SpotPositions);

      // Edge case Prepare boss collider
      _isBossPack = _enemyPack.ActivePack.Exists(x => x.Monster.IsBoss);
      // Must come after SetUpPack, because _isBossPack reads the newly built ActivePack.
      DisableBossHitboxUntilHeroReachesStopZone();

      if (_isPackFollowingHero)
        _enemyPack.EnterBattle(Id, CustomTheme, PlayBattleTheme);

      // Added on every call; BattleEnded removes it again.
      _enemyPack.Defeated += OnDefeated;
      WatchBattleEnd();
      Triggered?.Invoke();
    }

    private void DisableBossHitboxUntilHeroReachesStopZone()
    {
      if (_isBossPack)
        _enemyPack.ActivePack.ForEach(x => { x.HitDetector.HitBoxCollider.enabled = false; });
    }

    private IEnumerator PushHeroToStopZone()
    {
      // A positive x scale maps to 1 and a negative one to -1, cast to MoveDirection;
      // TurnHeroTowardsSpot treats Forward as one side and any other value as the other.
      var direction =
        (MoveDirection) (transform.localScale.x > 0 ? 1 : -1);
      _hero.Inputs.DisableMovement();
      TurnHeroTowardsSpot(direction);

      WaitForFixedUpdate wait = new WaitForFixedUpdate();
      float loopTimeout = 0;

      // Stops when the hero reaches StopZone or after 4 seconds of accumulated _time.DeltaTime,
      // whichever comes first; on timeout the battle still starts.
      while (!StopZone.Stopped && loopTimeout < 4f)
      {
        // If the player dies, the coroutine ends without re-enabling input or entering battle.
        if (Player.IsDead)
          yield break;
        _hero.DeltaMove(direction);
        loopTimeout += _time.DeltaTime;
        // One step per physics tick, so DeltaMove runs in step with FixedUpdate.
        yield return wait;
      }

      _hero.Inputs.Enable();
      EnterBattleWhenHeroReachedStopZone();
    }

    private void EnterBattleWhenHeroReachedStopZone()
    {
      // Re-enables the boss hitboxes that SetupAndSpawn turned off, before the battle starts.
      if (_isBossPack)
        _enemyPack.ActivePack.ForEach(x => { x.HitDetector.HitBoxCollider.enabled = true; });

      _enemyPack.EnterBattle(Id, CustomTheme, PlayBattleTheme);
    }

    private void TurnHeroTowardsSpot(MoveDirection direction)
    {
      if (direction == MoveDirection.Forward)
        _hero.TurnForward();
      else
        _hero.TurnBack();
    }

    /// <summary>
    /// Order and duplicates in Monsters carry over: two entries of the same id yield two monsters.
    /// </summary>
    private IEnumerable<Monster> MonstersFromRepo() =>
      from MonsterTypeId id in Monsters select Repo.Enemies.Get((int) id);

    private void OnDefeated(string battleId)
    {
      // The pack's event can carry another encounter's id; only a matching id on a Unique pack is
      // saved as cleared.
      if (battleId == Id && Unique)
        Cleared = true;

      Defeated?.Invoke();
    }

    private void WatchBattleEnd()
    {
      if (Active)
        return;

      _battle.BattleEnded += BattleEnded;
      Active = true;
    }

    private void BattleEnded()
    {
      // Hides the stop zone and drops both subscriptions, so the next encounter starts fresh.
      StopZone.gameObject.SetActive(false);
      _battle.BattleEnded -= BattleEnded;
      _enemyPack.Defeated -= OnDefeated;
      Active = false;
    }

    public override void LoadProgress(ProgressData progress)
    {
      base.LoadProgress(progress);

      // A cleared unique pack stays inert after loading until Respawn re-enables the trigger.
      if (Cleared)
        TriggerZone.enabled = false;
    }
  }
}
