/*
 * Moves an entity between cooldown states using three components: Cooldown for the full length,
 * CooldownLeft for the time remaining, and the CooldownUp flag. PutOnCooldown clears the flag and
 * starts CooldownLeft from the length, and CooldownSystem then counts it down. ResetCooldown marks
 * the entity ready immediately. ClearCooldown strips both values. Every method returns the entity
 * for chaining.
 */
using Entitas;

namespace Common.Timers.Cooldowns
{
    public static class CooldownEntityExtensions
    {
        public static TEntity PutOnCooldown<TEntity>(this TEntity entity)
            where TEntity : class, ICooldownLeftEntity<IEntity>, ICooldownUpEntity, ICooldownEntity<IEntity>
        {
            // Without a stored length there is nothing to restart from, so the entity is returned
            // unchanged and keeps its current flag.
            if (!entity.hasCooldown)
            {
                return entity;
            }

            entity.isCooldownUp = false;
            entity.ReplaceCooldownLeft(entity.Cooldown);

            return entity;
        }

        /// <summary>
        /// This overload also stores the length, so later parameterless calls restart from the same
        /// value.
        /// </summary>
        public static TEntity PutOnCooldown<TEntity>(this TEntity entity, float cooldown)
            where TEntity : class, ICooldownLeftEntity<IEntity>, ICooldownUpEntity, ICooldownEntity<IEntity>
        {
            entity.isCooldownUp = false;
            entity.ReplaceCooldown(cooldown);
            entity.ReplaceCooldownLeft(cooldown);

            return entity;
        }

        public static TEntity ResetCooldown<TEntity>(this TEntity entity)
            where TEntity : class, ICooldownLeftEntity<IEntity>, ICooldownUpEntity, ICooldownEntity<IEntity>
        {
            // Removing CooldownLeft stops any countdown still in progress.
            entity.isCooldownUp = true;
            
            if (entity.hasCooldownLeft)
            {
                entity.RemoveCooldownLeft();
            }

            return entity;
        }

        public static TEntity ClearCooldown<TEntity>(this TEntity entity)
            where TEntity : class, ICooldownLeftEntity<IEntity>, ICooldownUpEntity, ICooldownEntity<IEntity>
        {
            if (entity.hasCooldown)
            {
                entity.RemoveCooldown();
            }

            if (entity.hasCooldownLeft)
            {
                entity.RemoveCooldownLeft();
            }

            // With no Cooldown and the flag off, the entity is neither counted down by
            // CooldownSystem nor reads as ready.
            entity.isCooldownUp = false;

            return entity;
        }
    }
}
