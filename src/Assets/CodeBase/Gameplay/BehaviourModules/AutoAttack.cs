/*
 * Runs the monster's regular attack as a series of hits. When the module is ready, Act starts the
 * telegraph and passes PerformAttackSequence to it as the callback that starts the hits. Each hit
 * picks a random attack index. Every hit after the first waits in _nextAttack and fires when the
 * conductor leaves the Attack state, so hits chain one per finished attack. Update keeps the
 * cooldown in step with the monster's effective attack speed, and Interrupt or CleanUp drop any
 * pending hit.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.View;
using Common;
using Gameplay.BehaviourModules.Common;
using Gameplay.EffectProcessing;
using Gameplay.Scenarios;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class AutoAttack : AttackBehaviour
    {
        public List<EffectDescription> AttackEffects;

        /// <summary>
        /// Hits still to start in the current series.
        /// </summary>
        private int _attacksLeft;
        private Action _nextAttack;

        public bool IsInActiveAttackSeries => _nextAttack != null;

        protected override void OnStart()
        {
            base.OnStart();
            Conductor.StateExited += CheckForNextAttack;
            
            // When other modules share the parent, AfterActionDelay becomes 3; when this module is
            // alone it stays null.
            if (Parent.AttachedModules.Count > 1)
            {
                AfterActionDelay = 3;
            }
            
            // Marks the cooldown as already elapsed, so the first attack is not held back by it.
            ResetCooldown();
        }

        private void CheckForNextAttack(EnemyState state)
        {
            if (state == EnemyState.Attack)
                PerformNextAttackIfNeeded();
        }

        public override void Update()
        {
            base.Update();

            // While the monster is stunned or silenced, the cooldown keeps restarting and the
            // attack-speed refresh is skipped, so a full interval must pass after the effect ends.
            if (Monster.State.IsStunned || Monster.State.IsSilenced)
            {
                RewindupCooldown();
                return;
            }

            // The effective attack speed is used directly as the wait between attacks and is
            // re-read every frame.
            Cooldown = Monster.AttackSpeed.Effective;
        }

        public override bool IsReady()
        {
            return Parent.IsActive
                   && !Monster.State.IsStunned
                   && !Monster.State.AttackIsBlocked
                   && !Player.IsDead
                   && CooldownIsUp();
        }

        public override void Act()
        {
            // Priority drops and the cooldown restarts as soon as the telegraph begins, not when
            // the hits land.
            Graphics.TelegraphAttack(PerformAttackSequence);
            DecreasePriority();
            RewindupCooldown();
        }

        private void PerformAttackSequence()
        {
            _attacksLeft = Monster.MaxHitsInSeries;
            // Unity's integer Range excludes the upper bound, so the index runs from 1 to
            // AttackCount; with AttackCount 3 it is 1, 2 or 3.
            ProcessNextAttack(UnityEngine.Random.Range(1, Monster.AttackCount + 1));
        }

        /// <summary>
        /// With MaxHitsInSeries 2, the first call starts a hit and leaves 1. The next Attack-state
        /// exit starts a second hit and leaves 0. The exit after that finds 0 and clears
        /// _nextAttack, which ends the series. A value of 0 starts no hit at all.
        /// </summary>
        protected virtual void ProcessNextAttack(int attackIndex)
        {
            if (_attacksLeft > 0)
            {
                StartAttack(attackIndex, AttackEffects);
                _nextAttack = () => ProcessNextAttack(UnityEngine.Random.Range(1, Monster.AttackCount + 1));
                _attacksLeft--;
            }
            else
            {
                _nextAttack = null;
            }
        }

        private void PerformNextAttackIfNeeded()
        {
            // Also runs when nothing is pending, so every exit from the Attack state restarts the
            // cooldown.
            _nextAttack?.Invoke();
            RewindupCooldown();
        }

        protected override void Interrupt()
        {
            base.Interrupt();
            _nextAttack = null;
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Conductor.StateExited -= CheckForNextAttack;
            _nextAttack = null;
        }

        public override void CopyTo(GameObject other)
        {
            AutoAttack addComponent = other.AddComponent<AutoAttack>();
            // Only the parry durations and damage origins are carried over to the new component.
            addComponent.ParryCheckDurations = ParryCheckDurations;
            addComponent.DamageOrigins = DamageOrigins;
        }
    }
}
