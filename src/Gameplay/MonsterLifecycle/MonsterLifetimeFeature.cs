using Assets.CodeBase.Gameplay.Infrastructure.Features.View;
using Assets.CodeBase.Gameplay.MonsterDeathState;
using Assets.Entitas.Features.Common;
using Gameplay.Infrastructure.Injection.Systems;
using Gameplay.Mechanics.Monsters;
using Gameplay.ViewInfrastructure.EnemyDeath;

namespace Gameplay.MonsterLifecycle
{
    /// <summary>
    /// Runs the victory announcement before the cleanup of killed monsters, in the order added.
    /// </summary>
    public sealed class MonsterLifetimeFeature : Feature
    {
        public MonsterLifetimeFeature(ISystemFactory systems)
        {
            Add(systems.Create<VictoryAnnouncementSystem>());

            Add(systems.Create<CodeBase.Gameplay.MonsterLifecycle.CleanUpKilledMonstersSystem>());
        }
    }
}
