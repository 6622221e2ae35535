/*
 * Entitas systems that run the first hero boss's artifact mechanics. A rolled value on a solution
 * entity is copied to every artifact being resolved, and those artifacts are shown again once no
 * solution entities remain. Three artifact kinds lose durability from player parries or
 * non-physical player damage until they are flagged Broken, and the destroy system, added last to
 * the feature, then removes them. Other systems in the feature hide the crystal sword when a
 * matching ability starts casting and turn delayed parry-hint requests into attack entities.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.Sound;
using CodeBase.Infrastructure.Systems;
using Common.EntityIndices;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Infrastructure.Injection;
using Infrastructure.Injection.Systems;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems
{
  /// <summary>
  /// Reacts to RolledValue being added, but the filter keeps only solution entities, so rolls on
  /// other entities never reach the artifacts.
  /// </summary>
  public class ChangeArtifactRolledValueSystem : ReactiveSystem<BossEntity>
  {
    /// <summary>
    /// Artifacts are matched only while they still carry Resolving, so once
    /// FinishArtifactResolveSystem clears that flag, later rolls leave them unchanged.
    /// </summary>
    private readonly IGroup<BossEntity> _artifacts;

    public ChangeArtifactRolledValueSystem(BossContext boss)
      : base(boss) =>
      _artifacts = boss.GetGroup(BossMatcher.AllOf(BossMatcher.ArtifactId, BossMatcher.Resolving, BossMatcher.FirstHeroArtifact));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.RolledValue.Added());

    protected override bool Filter(BossEntity entity) =>
      entity.isSolution && entity.hasRolledValue;

    protected override void Execute(List<BossEntity> entities)
    {
      // Every collected solution overwrites every resolving artifact in turn, so with two
      // solutions in one batch each artifact ends up with the later solution's value.
      foreach (BossEntity solution in entities)
        foreach (BossEntity artifact in _artifacts)
          artifact.ReplaceRolledValue(solution.RolledValue);
    }
  }

  /// <summary>
  /// On each parried crystal-sword attack, every intact crystal sword artifact loses one durability
  /// step; at zero or below it is flagged Broken and the break effects run.
  /// </summary>
  public class ChangeCrystalSwordDurabilitySystem : ReactiveSystem<AttackEntity>
  {
    private readonly LazyResolve<ArtifactService> _artifactService;

    private readonly IGroup<BossEntity> _artifacts;
    private readonly ISoundService _soundService;

    /// <summary>
    /// Setting isBroken drops an artifact from the NoneOf(Broken) group, so the group is copied
    /// into this buffer before the loop changes it.
    /// </summary>
    private readonly List<BossEntity> _buffer = new(1);

    public ChangeCrystalSwordDurabilitySystem(
      BossContext boss,
      LazyResolve<ArtifactService> artifactService,
      AttackContext attacks,
      ISoundService soundService)
      : base(attacks)
    {
      _soundService = soundService;

      _artifacts = boss.GetGroup(BossMatcher
        .AllOf(BossMatcher.ArtifactId, BossMatcher.CrystalSwordArtifact, BossMatcher.FirstHeroArtifact)
        .NoneOf(BossMatcher.Broken));
      _artifactService = artifactService;
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.Parried.Added());

    protected override bool Filter(AttackEntity entity) =>
      entity.isParried && entity.isCrystalSwordAttack;

    protected override void Execute(List<AttackEntity> entities)
    {
      foreach (AttackEntity attack in entities)
        foreach (BossEntity artifact in _artifacts.GetEntities(_buffer))
        {
          // Example: durability 3 with step 1 reaches 0 on the third parry, which meets the <= 0
          // check and breaks the sword.
          artifact.ReplaceArtifactDurability(artifact.ArtifactDurability - artifact.ArtifactDurabilityStep);

          if (artifact.ArtifactDurability <= 0)
          {
            artifact.isBroken = true;
            LittleSlowMo();
            StaggerBoss(attack);
            SpawnBrokenCrystalSword(attack, attack.HitImpactPosition);
          }
        }
    }

    private static void LittleSlowMo()
    {
      // Time runs at half speed at once, then LeanTween raises the scale from 0.5 back to 1 over 2
      // seconds.
      Time.timeScale = 0.5f;
      LeanTween.value(Assets.CodeBase.Common.Game.Battle.gameObject, v => { Time.timeScale = v; }, 0.5f, 1f, 2f);
    }

    private void StaggerBoss(AttackEntity attack)
    {
      // The producer's stamina is drained by its full effective maximum before the interrupt and
      // stagger, then refilled by the base max stamina stat afterwards.
      attack.Producer.ModifyStamina(-attack.Producer.MaxStamina.Effective);
      attack.Producer.Interrupt();
      attack.Ripostable.Stagger();
      attack.Producer.ModifyStamina(attack.Producer.MainStats[StatsMain.MaxStamina].Base);
      _soundService.PlayParry();
    }

    private void SpawnBrokenCrystalSword(AttackEntity attack, Vector3 worldPosition)
    {
      // The avatar's weapons are hidden only when the attack has one, but the broken sword is
      // spawned either way.
      if (attack.hasAvatar)
        attack.Avatar.HideWeapons();

      _artifactService.Value.SpawnBrokenSword(worldPosition);
    }
  }

  /// <summary>
  /// When damage after reductions is recorded on an entity with a producer and a target,
  /// non-physical damage from the player to a first hero boss's Affectable is subtracted from each
  /// intact elemental resistance artifact's durability.
  /// </summary>
  public class ChangeElementalResistanceArtifactDurabilitySystem : ReactiveSystem<GameEntity>
  {
    private readonly LazyResolve<ArtifactService> _artifactService;
    private readonly IGroup<BossEntity> _artifacts;
    private readonly IGroup<GameEntity> _bosses;
    private readonly EffectContext _effects;

    private readonly List<BossEntity> _buffer = new(1);

    public ChangeElementalResistanceArtifactDurabilitySystem(
      BossContext boss,
      LazyResolve<ArtifactService> artifactService,
      GameContext game,
      EffectContext effects)
      : base(game)
    {
      _effects = effects;

      _artifacts = boss.GetGroup(BossMatcher
        .AllOf(BossMatcher.ArtifactId, BossMatcher.ElementResistanceArtifact, BossMatcher.FirstHeroArtifact)
        .NoneOf(BossMatcher.Broken));
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.FirstHeroBoss, GameMatcher.Affectable));
      _artifactService = artifactService;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.DamageAfterReductions.Added());

    protected override bool Filter(GameEntity entity) =>
      entity.hasDamageAfterReductions && entity.hasProducer && entity.hasTarget;

    protected override void Execute(List<GameEntity> entities)
    {
      // Example: durability 100 and three fire hits of 40 give 60, 20, then -20, and the third hit
      // breaks the artifact. The artifact snapshot is refilled for each effect, so a broken
      // artifact is skipped for later effects.
      foreach (GameEntity boss in _bosses)
        foreach (GameEntity effect in entities)
          foreach (BossEntity artifact in _artifacts.GetEntities(_buffer))
            if (effect.Producer == Assets.CodeBase.Gameplay.Player.Get)
              if (effect.Target == boss.Affectable && effect.Element != Element.Physical)
            {
              float damage = effect.DamageAfterReductions;
              artifact.ReplaceArtifactDurability(artifact.ArtifactDurability - damage);

              if (artifact.ArtifactDurability <= 0)
              {
                // Effects linked to the artifact's id are flagged as unapplied here, not
                // destroyed, unlike the parry shield path.
                foreach (EffectEntity e in _effects.GetEntitiesWithArtifactLink(artifact.ArtifactId))
                  e.isUnapplied = true;

                artifact.isBroken = true;
              }
            }
    }
  }

  /// <summary>
  /// Each parry of an attack produced by the player costs every intact auto-parry artifact one
  /// durability step; at zero its linked effects are destroyed and it is flagged Broken.
  /// </summary>
  public class ChangeParryShieldDurabilitySystem : ReactiveSystem<AttackEntity>
  {
    private readonly LazyResolve<ArtifactService> _artifactService;
    private readonly List<BossEntity> _buffer = new(1);

    private readonly IGroup<BossEntity> _artifacts;
    private readonly EffectContext _effects;

    private readonly List<EffectEntity> _effectBuffer = new(1);

    public ChangeParryShieldDurabilitySystem(
      BossContext boss,
      LazyResolve<ArtifactService> artifactService,
      AttackContext attacks,
      EffectContext effects)
      : base(attacks)
    {
      _effects = effects;

      _artifacts = boss.GetGroup(BossMatcher
        .AllOf(BossMatcher.ArtifactId, BossMatcher.AutoParryArtifact, BossMatcher.FirstHeroArtifact)
        .NoneOf(BossMatcher.Broken));
      _artifactService = artifactService;
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.Parried.Added());

    protected override bool Filter(AttackEntity entity) =>
      entity.isParried && entity.hasProducer;

    protected override void Execute(List<AttackEntity> entities)
    {
      // Here the artifact snapshot is taken once per batch, outside the attack loop, unlike the
      // crystal sword system.
      foreach (BossEntity artifact in _artifacts.GetEntities(_buffer))
        foreach (AttackEntity attack in entities)
        {
          if (attack.Producer == Assets.CodeBase.Gameplay.Player.Get)
          {
            float damage = artifact.ArtifactDurabilityStep;
            artifact.ReplaceArtifactDurability(artifact.ArtifactDurability - damage);

            if (artifact.ArtifactDurability <= 0)
            {
              // The linked effects are copied into a buffer first, because destroying them while
              // enumerating the index set directly would change that set during the loop.
              foreach (EffectEntity effect in _effects.GetEntitiesWithArtifactLink(artifact.ArtifactId)
                .GetEntities(_effectBuffer))
                effect.SafeDestroy();

              artifact.isBroken = true;
            }
          }
        }
    }
  }

  /// <summary>
  /// Reacts to Broken being added. It asks the service to destroy the artifact by its
  /// FirstHeroArtifact value, then destroys the entity itself.
  /// </summary>
  public class DestroyBrokenArtifactSystem : ReactiveSystem<BossEntity>
  {
    private readonly LazyResolve<ArtifactService> _artifactService;

    public DestroyBrokenArtifactSystem(BossContext boss, LazyResolve<ArtifactService> artifactService)
      : base(boss) =>
      _artifactService = artifactService;

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.Broken.Added());

    protected override bool Filter(BossEntity entity) =>
      entity.hasArtifactId && entity.hasFirstHeroArtifact && entity.isBroken;

    protected override void Execute(List<BossEntity> entities)
    {
      foreach (BossEntity artifact in entities)
      {
        _artifactService.Value.Destroy(artifact.FirstHeroArtifact);
        artifact.SafeDestroy();
      }
    }
  }

  /// <summary>
  /// Polled every execution: as long as no Solution entity exists, each resolving artifact loses
  /// Resolving and is shown through the service.
  /// </summary>
  public class FinishArtifactResolveSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly LazyResolve<ArtifactService> _artifactService;

    private readonly IGroup<BossEntity> _artifacts;
    private readonly IGroup<BossEntity> _solutions;

    public FinishArtifactResolveSystem(BossContext boss, LazyResolve<ArtifactService> artifactService)
      : base(1)
    {
      _artifactService = artifactService;
      _solutions = boss.GetGroup(BossMatcher.AllOf(BossMatcher.Solution));
      _artifacts = boss.GetGroup(BossMatcher.AllOf(BossMatcher.FirstHeroArtifact, BossMatcher.Resolving));
    }

    public override void Execute()
    {
      // Clearing isResolving removes the artifact from the group, so the entities are iterated
      // from the copied Buffer.
      foreach (BossEntity artifact in _artifacts.GetEntities(Buffer))
        if (_solutions.count <= 0)
        {
          artifact.isResolving = false;
          _artifactService.Value.Show(artifact.FirstHeroArtifact);
        }
    }
  }

  /// <summary>
  /// Feature children run in the order added: rolled values are copied before the apply systems
  /// read them and before resolution finishes, and broken-artifact destruction comes last, after
  /// every durability system.
  /// </summary>
  public class FirstHeroFeature : Feature
  {
    public FirstHeroFeature(ISystemFactory systems)
    {
      Add(systems.Create<SolutionResolveAbilitySystem>());
      Add(systems.Create<ChangeArtifactRolledValueSystem>());

      Add(systems.Create<ApplyParryShieldRolledValueSystem>());
      Add(systems.Create<ApplyElementalResistanceRolledValueSystem>());
      Add(systems.Create<ApplyCrystalSwordRolledValueSystem>());

      Add(systems.Create<FinishArtifactResolveSystem>());

      Add(systems.Create<ChangeCrystalSwordDurabilitySystem>());
      Add(systems.Create<ChangeParryShieldDurabilitySystem>());
      Add(systems.Create<ChangeElementalResistanceArtifactDurabilitySystem>());

      Add(systems.Create<HideCrystalSwordOnAttackStartSystem>());
      Add(systems.Create<ShowCrystalSwordOnAttackEndSystem>());
      Add(systems.Create<ShowCrystalSwordOnBossStaggerSystem>());

      Add(systems.Create<FirstHeroParryHintSystem>());
      Add(systems.Create<RemoveFirstHeroParryHintSystem>());
      
      Add(systems.Create<DestroyBrokenArtifactSystem>());
    }
  }

  /// <summary>
  /// Counts down each parry-hint request by frame delta time and, when it expires, spawns a bare
  /// attack entity at the requested position.
  /// </summary>
  public class FirstHeroParryHintSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _requests;
    private readonly ITime _time;

    public FirstHeroParryHintSystem(BossContext bossContext, ITime time)
    {
      _time = time;
      _requests =
        bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.FistHeroParryHintRequest, BossMatcher.DelayDuration));
    }

    public override void Execute()
    {
      foreach (BossEntity request in _requests.GetEntities(Buffer))
      {
        // Example: a delay of 0.5 with a delta of 0.2 gives 0.3, then 0.1, then -0.1, so the hint
        // spawns on the third frame.
        request.ReplaceDelayDuration(request.DelayDuration - _time.DeltaTime);

        if (request.DelayDuration <= 0)
        {
          // The spawned attack gets a 0.75 before-parry-check timing and a 0.75 delay. The request
          // is destroyed afterwards, so each request spawns only one attack.
          CreateAttackEntity
            .Empty()
            .AddBeforeParryCheckTiming(0.75f)
            .AddDelay(0.75f)
            .AddWorldPosition(request.FistHeroParryHintRequest.Position);

          request.Destroy();
        }
      }
    }
  }

  /// <summary>
  /// Reacts to Ready being added on an active ability that is starting its cast. If any intact,
  /// non-resolving crystal sword artifact exists and the ability's data marks a crystal-sword
  /// attack, the sword is hidden.
  /// </summary>
  public class HideCrystalSwordOnAttackStartSystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _artifacts;
    private readonly LazyResolve<ArtifactService> _artifactService;

    public HideCrystalSwordOnAttackStartSystem(BossContext bossContext, LazyResolve<ArtifactService> artifactService)
      : base(bossContext)
    {
      _artifacts = bossContext.GetGroup(BossMatcher
        .AllOf(BossMatcher.ArtifactId, BossMatcher.CrystalSwordArtifact, BossMatcher.FirstHeroArtifact)
        .NoneOf(BossMatcher.Broken, BossMatcher.Resolving));
      _artifactService = artifactService;
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.Ready.Added());

    protected override bool Filter(BossEntity entity) =>
      entity.isStartCast && entity.hasAbilityCustomData && entity.isActiveAbility;

    protected override void Execute(List<BossEntity> abilities)
    {
      // Hide always targets the fixed CrystalSword id, so the artifact loop only gates the call on
      // such an artifact existing, repeating it once per matching artifact.
      foreach (BossEntity artifact in _artifacts)
        foreach (BossEntity ability in abilities)
          if (IsStartCrystalSwordSequence(ability.AbilityCustomData))
            _artifactService.Value.Hide(FirstHeroArtifactId.CrystalSword);
    }

    /// <summary>
    /// A null or empty custom data list returns false, so abilities without data never hide the
    /// sword.
    /// </summary>
    private static bool IsStartCrystalSwordSequence(List<NodeCustomData> customData) =>
      !customData.IsNullOrEmpty() && customData.
        Exists(d => d is FirstHeroAttackCustomData { IsCrystalSwordAttack: true });
  }
}
