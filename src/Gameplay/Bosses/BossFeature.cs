/*
 * Builds the boss gameplay feature by adding each boss-related system group in a fixed order:
 * shared ability scenarios and phase changes, then one feature per boss, then common boss logic,
 * the fullscreen enemy death system and boss cleanup.
 */
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Bosses.Challenge.ElectricTwins.Systems;
using Gameplay.Bosses.Challenge.PaperDragon.Systems;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems;
using CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince;
using CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.Systems;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.Common;
using Gameplay.Bosses.Common.PhaseChange;
using Gameplay.Bosses.Magician;
using Gameplay.Bosses.Midgets;
using Infrastructure.Injection.Systems;
using Gameplay.ViewInfrastructure.EnemyDeath;
using CodeBase.Gameplay.Bosses.Challenge.ElementSpider.Systems;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using CodeBase.Gameplay.Bosses.FishermenTown.WitchhunterStorgz.Systems;

namespace Gameplay.Bosses
{
    public class BossFeature : Feature
    {
        public BossFeature(ISystemFactory systems)
        {
            // Entitas runs a feature's systems in the order they are added, so shared scenario and
            // phase-change logic runs before any boss-specific feature in each pass.
            Add(systems.Create<AbilityScenarioFeature>());
            Add(systems.Create<BossPhaseChangeFeature>());
            Add(systems.Create<MagicianBossFeature>());
            Add(systems.Create<MidgetBossFeature>());
            Add(systems.Create<ElectricTwinsFeature>());
            Add(systems.Create<PaperDragonBossFeature>());
            Add(systems.Create<ElementSpiderFeature>());
            Add(systems.Create<LeechPrinceFeature>());
            Add(systems.Create<MasterOfTheMillFeature>());
            Add(systems.Create<WitchhunterFeature>());
            Add(systems.Create<TormentressFeature>());
            Add(systems.Create<FirstHeroFeature>());
            Add(systems.Create<BossCommonFeature>());
            Add(systems.Create<EnemyFullscreenDeathSystem>());
            // Added last, so it runs after every system above in each pass.
            Add(systems.Create<BossCleanupSystem>());
        }
    }
}
