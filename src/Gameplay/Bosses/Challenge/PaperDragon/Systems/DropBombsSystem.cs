/*
 * Starts the bomb drop when its ability entity turns ready. It clears Ready, restarts the cooldown
 * and plays conductor ability 1 on each Paper Dragon boss. That animation's frame callback in the
 * boss behaviour is what spawns the bombs.
 */
using System.Collections.Generic;
using Common.Timers.Cooldowns;
using Entitas;

namespace Gameplay.Bosses.Challenge.PaperDragon.Systems
{
    public class DropBombsSystem : ReactiveSystem<BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;

        public DropBombsSystem(BossContext boss, GameContext game) : base(boss)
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
            return entity.isDropBombsAbility && entity.isReady;
        }

        protected override void Execute(List<BossEntity> abilities)
        {
            foreach (BossEntity entity in abilities)
            {
                foreach (GameEntity boss in _bosses)
                {
                    // If no boss is in the group, nothing runs and the ability stays ready.
                    entity.isReady = false;
                    entity.PutOnCooldown(entity.CooldownDuration);
                    StartBombDrop(boss);
                }
            }
        }

        // static

        private static void StartBombDrop(GameEntity boss)
        {
            // Ability index 1 matches the Ability1FrameCallback that is hooked to the bomb
            // spawner.
            boss.Conductor.PlayAbility(1);
        }
    }
}
