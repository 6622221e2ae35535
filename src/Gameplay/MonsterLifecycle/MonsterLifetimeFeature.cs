/*
 * Groups two systems built by the injected factory. An Entitas Feature runs its systems in the
 * order they were added, so the victory announcement system runs before killed monsters are
 * cleaned up.
 */
using Assets.CodeBase.Gameplay.MonsterDeathState;
using Gameplay.Mechanics.Monsters;
using Gameplay.ViewInfrastructure.EnemyDeath;
using Infrastructure.Injection.Systems;

namespace Gameplay.MonsterLifecycle
{
    public sealed class MonsterLifetimeFeature : Feature
    {
        public MonsterLifetimeFeature(ISystemFactory systems)
        {
            Add(systems.Create<VictoryAnnouncementSystem>());

            Add(systems.Create<CodeBase.Gameplay.MonsterLifecycle.CleanUpKilledMonstersSystem>());
        }
    }
}
