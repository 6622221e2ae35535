/*
 * Turns the Tormentress monster into a boss when it enters battle. It places the monster on an
 * enemy spot and tags its minion entity as the unique Tormentress boss in the first phase. It then
 * creates one boss-context ability entity per ability, for the Tormentress systems to react to,
 * and wires conductor animation callbacks. Last, it reparents the crew spawn points to the hero,
 * disables the arbiter and starts the ability picker. CleanUp removes callbacks and the
 * subscription, then emits a boss cleanup request.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.View.Controllers.Hero;
using Gameplay.Bosses;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.FishermenTown.Tormentress;
using Gameplay.Bosses.Midgets;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  public class TormentressBehaviour : BehaviourModule
  {
    public AbilitySequenceGraph AbilitySequenceGraph;
    public SpawnPoint CannonballArraySpawnPoint;
    public GameObject CrewSpawnPointsContainer;
    public GameObject HeroTeleportFxPrefab;
    /// <summary>
    /// Seconds between the ghost ship's destruction and the hero's teleport back; stored on the
    /// ghost ship ability entity.
    /// </summary>
    public float DelayAfterShipDestroyed = 4f;

    private Transform _heroFightPosition;

    private IBossAbilityPicker _abilityPicker;
    private EnemyPackController _enemyPack;
    public SpawnPoint PowerShotBulletSpawnPoint;
    private List<SpawnPoint> _crewSpawnPoints;
    private HeroController _hero;

    [Inject]
    public void Construct(EnemyPackController enemyPack, IBossAbilityPicker bossAbilityPicker, HeroController hero)
    {
      _hero = hero;
      _abilityPicker = bossAbilityPicker;
      _enemyPack = enemyPack;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      _crewSpawnPoints = CrewSpawnPointsContainer.GetComponentsInChildren<SpawnPoint>().ToList();
      // Needs a scene object tagged HeroTormentressFightPosition; FindWithTag returns null when
      // none exists.
      _heroFightPosition = GameObject.FindWithTag("HeroTormentressFightPosition").transform;
    }

    protected override void OnStart()
    {
      base.OnStart();
      Parent.OnEnteredBattle += EnterBattleAsBoss;

      // Records the defeat in the player's dialog knowledge.
      Parent.MonsterKilled += _ =>
      {
        Player.Knowledge.Dialogs.FishermenTown.TormentressDefeated = true;
      };
    }

    private void EnterBattleAsBoss()
    {
      // The boss entity is set up before the abilities are created, and the picker starts only
      // after all of them exist.
      PlaceOnSpot();
      SetupBossEntity();
      SubscribeConductor();
      SetupPlayAbility();
      SetupSpawnAbility(Monster);
      SetupShrapnelShot();
      SetupDisappearForSniperShots();
      SetupCast();
      SetupGhostShipAbility();
      SetupShootingAbility();

      // might be a bit too hardcoded, but I actually like this solution
      CrewSpawnPointsContainer.transform.SetParent(_hero.Conductor.transform);
      // Parenting the container to the hero's conductor and zeroing its offset makes the crew
      // spawn points follow the hero.
      CrewSpawnPointsContainer.transform.localPosition = Vector3.zero;

      Parent.Arbiter.Disable();
      GetComponent<ShootBehaviour>().SetAiming(ShootAiming.HeroHead);
      
      _abilityPicker.Initialize(AbilitySequenceGraph, Monster);
      // An empty boss entity flagged as a next-node request asks the picker for its first ability.
      CreateBossEntity.Empty().isNextAbilityNodeRequest = true;
    }

    private void SetupShootingAbility()
    {
      // The power shot point is the shooting ability's only spawn point.
      BossEntity boss = CreateBossEntity.AsBossAbility(Monster)
        .AddSpawnPoints(new List<SpawnPoint>() { PowerShotBulletSpawnPoint });

      boss.With(x =>
      {
        x.isShootingAttackAbility = true;
      });
    }

    private void SetupGhostShipAbility()
    {
      // Carries what ReturnFromGhostShipSystem reads: fight position, delay and teleport prefab;
      // the position is copied once, at battle entry.
      CreateBossEntity.AsBossAbility(Monster).With(x =>
      {
        x.isGhostShipAbility = true;
      })
        .AddHeroFightPosition(_heroFightPosition.position)
        .AddDelayDuration(DelayAfterShipDestroyed)
        .AddSpawnPrefab(HeroTeleportFxPrefab);
    }

    private void SetupCast()
    {
      // The start and the end of a cast are two separate ability entities.
      CreateBossEntity.AsBossAbility(Monster).With(x =>
      {
        x.isStartCast = true;
      });

      CreateBossEntity.AsBossAbility(Monster).With(x =>
      {
        x.isEndCast = true;
      });
    }

    private void SetupDisappearForSniperShots()
    {
      EnemyConductor conductor = Parent.Conductor;

      // Abilities 4 and 5 hide the boss on their callback frame, and ability 6 shows it again.
      conductor.Ability4FrameCallback = Disappear;
      conductor.Ability5FrameCallback = Disappear;
      conductor.Ability6FrameCallback = Appear;
    }

    /// <summary>
    /// Makes the boss unhittable and invisible, and flags every current status effect as unapplied.
    /// </summary>
    private void Disappear()
    {
      Parent.HitDetector.Hitbox.enabled = false;
      Parent.Graphics.TryLockColor(Colors.Transparent);
      Parent.Graphics.SrEnemy.enabled = false;

      foreach (EffectEntity status in Monster.AllStatuses())
        status.isUnapplied = true;
    }

    private void Appear()
    {
      Parent.Graphics.SrEnemy.enabled = true;
      Parent.HitDetector.Hitbox.enabled = true;
      Parent.Graphics.UnlockColor();
      Parent.Graphics.ResetToDefaultColor();
    }

    private void PlaceOnSpot()
    {
      // Index 1 selects the second entry of EnemySpots.
      const int index = 1;
      _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[index], true);
    }

    private void SubscribeConductor()
    {
      EnemyConductor conductor = Parent.Conductor;

      // All three cast animations report their cast point through the same flag on the minion
      // entity.
      conductor.Cast1PointCallback = () => Parent.MinionEntity.isPerformedCastPoint = true;
      conductor.Cast2PointCallback = () => Parent.MinionEntity.isPerformedCastPoint = true;
      conductor.Cast3PointCallback = () => Parent.MinionEntity.isPerformedCastPoint = true;
    }

    private void SetupBossEntity()
    {
      Parent.MinionEntity
       .AddTransform(transform)
       .ReplacePhase(BossPhase.First)
       .With(x => x.isBoss = true)
       .With(x => x.isTormentressBoss = true)
       .With(x => x.isEnteredFirstPhase = true);
    }

    private void SetupShrapnelShot() =>
      CreateBossEntity.AsBossAbility(Monster).With(x =>
      {
        x.isShrapnelShotAbility = true;
      });

    private void SetupPlayAbility() =>
      CreateBossEntity.AsBossAbility(Monster).With(x =>
      {
        x.isPlayAbility = true;
      });

    private void SetupSpawnAbility(IAffectable bossAffectable)
    {
      // Crew points come first and the cannonball array point last, so the cannonball point is
      // always the final index.
      List<SpawnPoint> spawnPoints = new List<SpawnPoint> { };
      spawnPoints.AddRange(_crewSpawnPoints);
      spawnPoints.Add(CannonballArraySpawnPoint);

      CreateBossEntity.AsBossAbility(bossAffectable)
        .ReplaceSpawnPoints(spawnPoints)
        .With(x => x.isSpawnAbility = true);
    }

    public override void CleanUp()
    {
      base.CleanUp();
      EnemyConductor conductor = Parent.Conductor;
      conductor.Ability5FrameCallback = null;
      conductor.Ability6FrameCallback = null;
      conductor.Cast1PointCallback = null;
      conductor.Cast2PointCallback = null;
      conductor.Cast3PointCallback = null;

      Parent.OnEnteredBattle -= EnterBattleAsBoss;

      // Emits a game-context entity flagged isCleaningBossUp, with this monster as Affectable, for
      // other systems to act on.
      CreateEntity.Empty().AddAffectable(Monster).isCleaningBossUp = true;
    }
  }
}
