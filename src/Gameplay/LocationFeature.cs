/*
 * Builds the location's system tree: each gameplay feature is created through the injected system
 * factory and added as a child. Entitas runs a feature's children in the order they were added, so
 * timers come first, then view, item, combat and the other gameplay features, then the event
 * systems.
 */
using CodeBase.Gameplay.Achievements;
using CodeBase.Gameplay.Dungeon;
using Gameplay.AffectableState.Systems;
using Gameplay.BehaviourModules.Tutorial.Systems;
using Gameplay.Bosses;
using Gameplay.Combat;
using Gameplay.EffectProcessing.Items;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Gameplay.MonsterLifecycle;
using Gameplay.ViewInfrastructure;
using Infrastructure.Injection.Systems;
using TimeDependantFeature = Common.Timers.TimeDependantFeature;

namespace Gameplay
{
	public sealed class LocationFeature : Feature
	{
		public LocationFeature(ISystemFactory systems)
		{
			Add(systems.Create<TimeDependantFeature>());
			Add(systems.Create<ViewInfrastructureFeature>());
			Add(systems.Create<ItemFeature>());
			Add(systems.Create<CombatFeature>());
			Add(systems.Create<StateFeature>());
			Add(systems.Create<ItemAscensionFeature>());
			Add(systems.Create<BossFeature>());
			Add(systems.Create<DungeonFeature>());
			Add(systems.Create<TutorialFeature>());
			Add(systems.Create<MonsterLifetimeFeature>());
			Add(systems.Create<Gameplay.Spellcast.Systems.SpellcastFeature>());
			Add(systems.Create<AchievementsFeature>());
			Add(systems.Create<GameEventSystems>());
			Add(systems.Create<BossEventSystems>());

			// The destructed-entity cleanups are added after every gameplay and event system
			// above, so within each phase they run after them; the generated cleanup systems come
			// last.
			Add(systems.Create<CleanupDestructedGameEntities>());
			Add(systems.Create<CleanupDestructedAttackEntities>());
			Add(systems.Create<CleanupDestructedEffectEntities>());
			Add(systems.Create<GameCleanupSystems>());
		}
	}
}
