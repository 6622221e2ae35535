/*
 * Counts down cooldowns each frame for entities that have Cooldown but lack CooldownUp. Each
 * Execute subtracts the time source's delta from CooldownLeft. At zero or below, the entity gets
 * CooldownUp and loses CooldownLeft, which takes it out of the group until PutOnCooldown clears
 * the flag again. Entities are copied into the base class's Buffer before the loop, so membership
 * changes made inside it do not disturb iteration.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Common.Timers.Cooldowns
{
    public class CooldownSystem<TEntity> : BufferedExecuteSystem<TEntity>
        where TEntity : class, ICooldownLeftEntity<IEntity>, ICooldownUpEntity, ICooldownEntity<IEntity>
    {
        private readonly IGroup<TEntity> _cooldownables;
        private readonly ITime _time;

        public CooldownSystem(IContext<TEntity> context, IMatcher<TEntity> cooldownMatcher,
            IMatcher<TEntity> cooldownUpMatcher, ITime time) : base(256)
        {
            _time = time;
            _cooldownables = context.GetGroup(CooldownableMatcher(cooldownMatcher, cooldownUpMatcher));
        }

        public override void Execute()
        {
            foreach (TEntity cooldownable in _cooldownables.GetEntities(Buffer))
            {
                // Example: 0.5 left with a delta of 0.016 becomes 0.484.
                cooldownable.ReplaceCooldownLeft(cooldownable.CooldownLeft - _time.DeltaTime);

                // An overshoot also counts as finished. For example, 0.01 minus 0.016 gives
                // -0.006, and the entity is flagged ready.
                if (cooldownable.CooldownLeft <= 0)
                {
                    cooldownable.isCooldownUp = true;
                    cooldownable.RemoveCooldownLeft();
                }
            }
        }

        private Matcher<TEntity> CooldownableMatcher(int cooldownIndex, int cooldownUpIndex) =>
            (Matcher<TEntity>) Matcher<TEntity>
                .AllOf(cooldownIndex)
                .NoneOf(cooldownUpIndex);


        /// <summary>
        /// Matches entities that have Cooldown and do not have CooldownUp.
        /// </summary>
        private Matcher<TEntity> CooldownableMatcher(IMatcher<TEntity> cooldownMatcher, IMatcher<TEntity> cooldownUpMatcher) =>
            (Matcher<TEntity>) Matcher<TEntity>
                .AllOf(cooldownMatcher)
                .NoneOf(cooldownUpMatcher);
    }
}
