/*
 * Starts a hanging-object respawn when its ability turns ready. It clears Ready and plays
 * conductor ability 2 on each Paper Dragon boss, and that animation's frame callback spawns a new
 * pair.
 */
using System.Collections.Generic;
using Common.Timers.Cooldowns;
using Entitas;

namespace Gameplay.Bosses.Challenge.PaperDragon.Systems
{
    public class HangedObjectsSystem : ReactiveSystem<BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;

        public HangedObjectsSystem(BossContext boss, GameContext game) : base(boss)
        {
            _bosses = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.PaperDragonBoss, GameMatcher.Affectable));
        }

        protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context)
        {
            return context.CreateCollector(BossMatcher.Ready.Added());
        }

        protected override bool Filter(BossEntity entity)
        {
            return entity.isHangedObjectsAbility && entity.isReady;
        }

        protected override void Execute(List<BossEntity> abilities)
        {
            foreach (BossEntity entity in abilities)
            {
                foreach (GameEntity boss in _bosses)
                {
                    // Unlike the bomb and beam systems, no cooldown is applied here, so readiness
                    // returns only through other code.
                    entity.isReady = false;
                    StartHangedObjectRespawn(boss);
                }
            }
        }

        // static

        private static void StartHangedObjectRespawn(GameEntity boss)
        {
            // Index 2 routes to Ability2FrameCallback, which calls HangedObjectSpawner.SpawnPair.
            boss.Conductor.PlayAbility(2);
        }
    }
}
