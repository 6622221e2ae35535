/*
 * Cooldown bookkeeping: start a cooldownable's cooldown for a producer, read its state by item or
 * type id, rescale, remove or reset.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Skills;

namespace Assets.CodeBase.Gameplay.Cooldowns
{
    public interface ICooldownArbiter
    {
        void SetOnCooldown(ICooldownable cooldownable, IAffectable producer);
        float GetCooldownState(ICooldownable item);
        float GetCooldownState(int typeId);
        void RemoveCooldown(ICooldownable cooldownable);
        void ChangeCooldown(ICooldownable cooldownable, float changePercentage);
        void Reset();
    }
}
