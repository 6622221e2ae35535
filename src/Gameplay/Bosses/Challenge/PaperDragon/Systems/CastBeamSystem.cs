/*
 * Fires the channeled beam when a beam ability becomes ready. The collector reacts to Ready being
 * added, and the filter keeps only beam abilities that are still ready and carry a Delay. For each
 * Paper Dragon boss, the ability is unreadied and put on cooldown, and the boss's
 * ChanneledAttackBehaviour channels for Delay.
 */
using System.Collections.Generic;
using Common.Timers.Cooldowns;
using Entitas;
using Gameplay.Channeled;

namespace Gameplay.Bosses.Challenge.PaperDragon.Systems
{
    public class CastBeamSystem : ReactiveSystem<BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;

        public CastBeamSystem(BossContext boss, GameContext game) : base(boss)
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
            return entity.isChanneledBeamAbility && entity.isReady && entity.hasDelay;
        }

        protected override void Execute(List<BossEntity> abilities)
        {
            foreach (BossEntity entity in abilities)
            {
                foreach (GameEntity boss in _bosses)
                {
                    // This runs inside the boss loop, so with no boss the ability stays ready, and
                    // with several bosses the reset repeats once per boss.
                    entity.isReady = false;
                    entity.PutOnCooldown(entity.CooldownDuration);
                    ChanneledAttackBehaviour channeledAttackBehaviour =
                        boss.GameObj.GetComponent<ChanneledAttackBehaviour>();
                    // The ability's Delay overrides the channel time before Act starts the beam.
                    channeledAttackBehaviour.Settings.ChannelTime = entity.Delay;
                    channeledAttackBehaviour.Act();
                }
            }
        }
    }
}
