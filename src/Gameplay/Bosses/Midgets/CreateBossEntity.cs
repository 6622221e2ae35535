/*
 * Factory helpers that create boss-context entities through the shared Contexts instance, so
 * callers outside systems can use them; each variant builds on Empty() and adds flags or
 * components.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;

namespace Gameplay.Bosses.Midgets
{
    public static class CreateBossEntity
    {
        public static BossEntity Empty() =>
            Contexts.sharedInstance.boss.CreateEntity();

        public static BossEntity AsBossDependant() =>
            Empty()
                .With(x => x.isBossDependant = true);

        public static BossEntity AsBossAbility(this IAffectable boss) =>
            Empty()
                .AddAffectable(boss)
                .With(x => x.isBossDependant = true)
                .With(x => x.isAbility = true);
        
        /// <summary>
        /// Builds on AsBossDependant, so a pause is also boss dependant; the delay and the destroy
        /// timer share one duration.
        /// </summary>
        public static BossEntity AsAbilitySequencePause(float duration) =>
            AsBossDependant()
                .AddDelay(duration)
                .AddDestroyTimer(duration)
                .With(x => x.isActiveAbility = true)
                .With(x => x.isSequencePause = true);
    }
}
