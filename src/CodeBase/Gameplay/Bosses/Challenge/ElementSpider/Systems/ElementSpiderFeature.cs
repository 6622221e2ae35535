/*
 * Bundles the element spider's systems into one feature; the parry-backfire system is built with
 * the effects repository.
 */
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Bosses.Challenge.ElementSpider.Systems;
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.Challenge.ElementSpider.Systems
{
  public sealed class ElementSpiderFeature : Feature
  {
    public ElementSpiderFeature(ISystemFactory systems)
    {
      // Systems are added in order, so parry handling comes before the burst-visual cleanup.
      Add(systems.Create<ActivateLegBackfireEffectOnParrySystem>(Repo.Effects));
      Add(systems.Create<DeactivateFinishedSpiderBurstVisuals>());
    }
  }
}
