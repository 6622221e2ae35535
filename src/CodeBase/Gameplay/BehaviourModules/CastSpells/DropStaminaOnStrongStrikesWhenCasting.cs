/*
 * Gives a casting monster a stamina bar that hits can break. While the conductor is in a cast
 * state, each damage event lowers stamina by the damage divided by a per-origin coefficient. At
 * zero or below, the cast is interrupted, a stamina refill is queued and an interruption is
 * counted. After InterruptionsToStagger interruptions, the parent is staggered, a parry sound
 * plays and the count resets. Entering Idle hides the bar and queues a refill; Update shows the
 * bar only during casts.
 */
using Assets.CodeBase.Sound;
using Common;
using Common.Extensions;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Mechanics;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
    public class DropStaminaOnStrongStrikesWhenCasting : EnemyDependant
    {
        /// <summary>
        /// These are divisors: a larger coefficient breaks less stamina per point of damage.
        /// </summary>
        public float StaminaBreakSpellsCoeff = 50f;
        public float StaminaBreakFastAttackCoeff = 5f;
        public float StaminaBreakStrongAttackCoeff = 2f;
        public int InterruptionsToStagger = 3;
        private ISoundService _soundService;
        /// <summary>
        /// Counts interruptions since the last stagger. Entering Idle does not reset it.
        /// </summary>
        private int _currentInterruptions;

        [Inject]
        private void Construct(ISoundService soundService)
        {
            _soundService = soundService;
        }

        protected override void OnStart()
        {
            base.OnStart();
            Monster.DamageTaken += ReduceWhenHitByStrongStrike;
            Parent.Conductor.StateEntered += RestoreStaminaOnIdleEntered;
        }

        public override void Update()
        {
            base.Update();
            // The bar flag is set only while the minion entity is enabled.
            if (Parent.MinionEntity.IsSafeEnabled())
            {
                Parent.MinionEntity.isShowStaminaBar = Parent.Conductor.IsInCastState();
            }
        }

        private void ReduceWhenHitByStrongStrike(TakenDamage takenDamage)
        {
            if (!Parent.Conductor.IsInCastState())
                return;

            float staminaBreak = GetStaminaBreak(takenDamage);
            Monster.ModifyStamina(staminaBreak);
            
            if (Monster.Stamina <= 0)
            {
                Monster.Interrupt();
                // The refill goes through OneFrameWithCoroutine rather than being applied on this
                // line.
                RestoreStamina();
                _currentInterruptions++;
                StaggerOnEnoughInterruptions();
            }
        }

        private float GetStaminaBreak(TakenDamage takenDamage)
        {
            // Example: 30 damage from a StrongStrike with coefficient 2 gives -15 stamina, and
            // from a FastStrike with coefficient 5 gives -6. Ripostes and unknown origins break
            // nothing.
            return takenDamage.Origin switch
            {
                DamageOrigin.FastStrike => -1 * takenDamage.ActualDamage / StaminaBreakFastAttackCoeff,
                DamageOrigin.StrongStrike => -1 * takenDamage.ActualDamage / StaminaBreakStrongAttackCoeff,
                DamageOrigin.Effect => -1 * takenDamage.ActualDamage / StaminaBreakSpellsCoeff,
                DamageOrigin.Riposte => 0f,
                _ => 0f,
            };
        }

        private void StaggerOnEnoughInterruptions()
        {
            if (_currentInterruptions >= InterruptionsToStagger)
            {
                Parent.Stagger();
                _soundService.PlayParry();
                _currentInterruptions = 0;
            }
        }

        private void RestoreStamina()
        {
            this.OneFrameWithCoroutine(() =>
            {
                // ModifyStamina takes a delta, so this adds the base MaxStamina to the current
                // value.
                Monster.ModifyStamina(Monster.MainStats[StatsMain.MaxStamina].Base);
            });
        }

        private void RestoreStaminaOnIdleEntered(EnemyState state)
        {
            // The state event can arrive after death or after the entity is gone, so it is ignored
            // then.
            if (Parent == null || Parent.Monster == null || Parent.Monster.IsDead || Parent.MinionEntity.IsDestroyedOrNull())
                return;
            
            if (state == EnemyState.Idle)
            {
                Parent.MinionEntity.isShowStaminaBar = false;
                RestoreStamina();
            }
        }

        public override void CleanUp()
        {
            // Handlers are removed only while this component and the monster still exist.
            if (!this.IsDestroyedOrNull() && Monster != null)
            {
                Monster.DamageTaken -= ReduceWhenHitByStrongStrike;
                Parent.Conductor.StateEntered -= RestoreStaminaOnIdleEntered;
            }

            base.CleanUp();
        }
    }
}
