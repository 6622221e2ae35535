/*
 * Shows the crystal sword artifact when a first hero ability that carried a crystal sword attack
 * finishes. Abilities become candidates when Ready is added. They pass only if they are ending
 * their cast, are active and carry custom data. Showing also needs at least one first hero crystal
 * sword artifact that is neither broken nor resolving.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems
{
  public class ShowCrystalSwordOnAttackEndSystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _artifacts;
    private readonly LazyResolve<ArtifactService> _artifactService;

    public ShowCrystalSwordOnAttackEndSystem(BossContext bossContext, LazyResolve<ArtifactService> artifactService) :
      base(bossContext)
    {
      _artifacts = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.ArtifactId, BossMatcher.CrystalSwordArtifact,
                                                          BossMatcher.FirstHeroArtifact)
                                                  .NoneOf(BossMatcher.Broken, BossMatcher.Resolving));
      _artifactService = artifactService;
    }

    protected override ICollector<BossEntity>
      GetTrigger(IContext<BossEntity> context) => context.CreateCollector(BossMatcher.Ready.Added());

    protected override bool Filter(BossEntity entity) =>
      entity.isEndCast && entity.hasAbilityCustomData && entity.isActiveAbility;

    protected override void Execute(List<BossEntity> abilities)
    {
      // The artifact group acts as a gate, so nothing is shown when it is empty. Show is called
      // once per artifact for each matching ability: one artifact and two matching abilities give
      // two calls.
      foreach (BossEntity _ in _artifacts)
      {
        foreach (BossEntity ability in abilities)
        {
          if (IsEndCrystalSwordSequence(ability.AbilityCustomData))
          {
            _artifactService.Value.Show(FirstHeroArtifactId.CrystalSword);
          }
        }
      }
    }

    /// <summary>
    /// Null or empty custom data counts as no crystal sword attack. Otherwise any single
    /// FirstHeroAttackCustomData entry with IsCrystalSwordAttack is enough.
    /// </summary>
    private static bool IsEndCrystalSwordSequence(List<NodeCustomData> customData) =>
      customData.IsNullOrEmpty() == false
      && customData.Exists(d => d is FirstHeroAttackCustomData attackData && attackData.IsCrystalSwordAttack);
  }
}
