/*
 * Reacts to boss abilities that gain ThrowProjectileAbility and ActiveAbility, and has every boss
 * with Conductor and Affectable fire its plain ThrowProjectiles module, skipping the
 * ThrowCustomProjectiles subtype. Before each throw, any ThrowForceSettings on the boss supplies
 * the next force range and overwrites the module's X and Y throw-force limits. No Ready flag is
 * used, so a throw happens each time the collector records a fresh match.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using CodeBase.Gameplay.Bosses.Magician.Behaviours;
using Entitas;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.Bosses;

namespace Gameplay.Bosses.Common.Systems {
	public class ThrowProjectilesSystem : ReactiveSystem<BossEntity> {
		private readonly IGroup<GameEntity> _bosses;

		public ThrowProjectilesSystem(GameContext game, BossContext boss) : base(boss) {
			_bosses = game.GetGroup(GameMatcher.AllOf(
				GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.Affectable)
			);
		}

		protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) {
			return context.CreateCollector(BossMatcher
				.AllOf(BossMatcher.ThrowProjectileAbility, BossMatcher.ActiveAbility).Added());
		}

		/// <summary>
		/// Only ActiveAbility is re-checked here, since it may have been removed between collection
		/// and execution.
		/// </summary>
		protected override bool Filter(BossEntity entity) {
			return entity.isActiveAbility;
		}

		protected override void Execute(List<BossEntity> entities) {
			foreach (var ability in entities) {
				foreach (var boss in _bosses) {
					// Find returns the first module that is a ThrowProjectiles but not the
					// ThrowCustomProjectiles subtype, so custom throwers are handled elsewhere.
					var throwProjectiles = boss.GameMonster.AttachedModules.Find(x => x is ThrowProjectiles && !(x is ThrowCustomProjectiles)) as ThrowProjectiles;
					// Bosses with no matching module are skipped.
					if (throwProjectiles) {
						// Force limits must be set before Act so this throw uses the freshly
						// picked range.
						ApplyForceSettingsIfNeeded(throwProjectiles, boss.GameMonster);
						throwProjectiles.Act();
					}
				}
			}
		}

		private void ApplyForceSettingsIfNeeded(ThrowProjectiles throwProjectiles, IGameMonster bossGameMonster) {
			// The monster is cast to MinionController to reach its ThrowForceSettings; without
			// that component the module keeps its current limits.
			var throwForceSettings = ((MinionController)bossGameMonster).GetComponent<ThrowForceSettings>();
			if (throwForceSettings == null) {
				return;
			}
			// Both X and Y ranges of the picked entry are copied into the module's min and max
			// limits.
			var throwForce = throwForceSettings.PickNext();
			throwProjectiles.MinThrowForceX = throwForce.X.MinValue;
			throwProjectiles.MaxThrowForceX = throwForce.X.MaxValue;
			throwProjectiles.MinThrowForceY = throwForce.Y.MinValue;
			throwProjectiles.MaxThrowForceY = throwForce.Y.MaxValue;
		}
	}
}
