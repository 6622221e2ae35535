/*
 * Registers one CooldownSystem for the boss context and one for the game context, both reading the
 * same time source.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;

namespace Common.Timers.Cooldowns
{
    public class CooldownFeature : Feature
    {
        public CooldownFeature(Contexts contexts, ITime time)
        {
            Add(new CooldownSystem<BossEntity>(contexts.boss, BossMatcher.Cooldown, BossMatcher.CooldownUp, time));
            Add(new CooldownSystem<GameEntity>(contexts.game, GameMatcher.Cooldown, GameMatcher.CooldownUp, time));
        }
    }
}
