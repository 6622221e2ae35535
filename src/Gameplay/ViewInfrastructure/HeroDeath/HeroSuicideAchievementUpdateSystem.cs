/*
 * Records death achievements when the hero entity gets Killed with a world position and a last
 * damage source. Every such death adds 1 to Die20Times, and a death whose damage source's
 * Affectable is the hero's own also adds 1 to KillYourself.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.View.Controllers.Hero;
using Entitas;

namespace Gameplay.ViewInfrastructure.HeroDeath
{
  public class HeroSuicideAchievementUpdateSystem : ReactiveSystem<GameEntity>
  {
    private readonly HeroController _hero;

    public HeroSuicideAchievementUpdateSystem(GameContext game, HeroController hero) : base(game)
    {
      _hero = hero;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.Killed.Added());

    /// <summary>
    /// Hero deaths without LastDamageSource are filtered out, so they count toward neither
    /// achievement.
    /// </summary>
    protected override bool Filter(GameEntity entity) =>
      entity.isHero && entity.hasWorldPosition && entity.hasLastDamageSource;

    protected override void Execute(List<GameEntity> killed)
    {
      foreach (GameEntity entity in killed)
      {
        if (entity.LastDamageSource.Affectable == _hero.Affectable)
        {
          CreateEntity.AsAchievementUpdate(AchievementTypeId.KillYourself, 1);
        }
        CreateEntity.AsAchievementUpdate(AchievementTypeId.Die20Times, 1);
      }
    }
  }
}
