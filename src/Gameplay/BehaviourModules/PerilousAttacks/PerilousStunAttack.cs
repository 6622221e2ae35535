/*
 * Behaviour module that, on a cooldown, plays an ability animation and listens for the conductor
 * entering the matching ability state. Each time that state is entered, it asks the AutoAttack on
 * the same object to make a perilous attack with its Params. A cooldown timer entity paces the
 * attacks. The imprint class builds the module with a single stun effect. CopyTo lets
 * ICopyable-based component copying, such as MorphToAnotherMonster's, recreate the module on
 * another object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers.Enemies;
using Gameplay.EffectProcessing;
using Mechanics;
using Assets.Entitas;
using Gameplay.Components;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Common.Extensions;
using Common.Timers.Cooldowns;
using Gameplay.BehaviourModules.PerilousAttacks;
using UnityEngine.Scripting;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.PerilousAttacks
{
    /// <summary>
    /// Effects and parry check duration handed as one unit to AutoAttack.MakePerilousAttack.
    /// </summary>
    [Serializable]
    public class PerilousAttackParams
    {
        public List<EffectDescription> Effects;
        public float ParryCheckDuration;
    }

    public class PerilousStunAttack : BehaviourModule, ICopyable
    {
        private GameEntity _cooldownTimer;
        private AutoAttack _attackModule;

        /// <summary>
        /// Alias for the inherited Cooldown, so reading or writing either one affects the same
        /// value.
        /// </summary>
        public float ActionCooldown
        {
            get => Cooldown;
            set => Cooldown = value;
        }

        public PerilousAttackParams Params;
        public int AnimationIndex;

        protected override void OnStart()
        {
            base.OnStart();

            // The timer entity is put on cooldown with Cooldown. The AutoAttack component is
            // cached from the same GameObject.
            _cooldownTimer = CreateEntity.Empty().PutOnCooldown(Cooldown);
            _attackModule = GetComponent<AutoAttack>();
        }

        public override void Update()
        {
            // No attacks happen while the parent is inactive or the player is dead. The timer is
            // not rearmed during those frames.
            if (!Parent.IsActive || Player.IsDead)
                return;

            // When the cooldown is up, the ability starts and the timer is rearmed in the same
            // frame.
            if (_cooldownTimer.isCooldownUp)
            {
                PerformPerilousAttack();
                _cooldownTimer.PutOnCooldown();
            }
        }


        private void PerformPerilousAttack()
        {
            Conductor.PlayAbility(AnimationIndex);
            // Removes any earlier subscription first, so only one handler stays attached until
            // CleanUp.
            Conductor.StateEntered -= MakeAttackPerilous;
            Conductor.StateEntered += MakeAttackPerilous;
        }

        /// <summary>
        /// Any other state is ignored. The handler stays attached until CleanUp, so every later
        /// entry into the ability state triggers another perilous attack.
        /// </summary>
        private void MakeAttackPerilous(EnemyState state)
        {
            if (state == AbilityAnimationState())
                _attackModule.MakePerilousAttack(Params);
        }

        /// <summary>
        /// Maps 1, 2 and 3 to Ability1, Ability2 and Ability3; for example, AnimationIndex 2 gives
        /// Ability2. Any other index throws, but only when a state is entered, not when the module
        /// is set up.
        /// </summary>
        private EnemyState AbilityAnimationState() =>
            AnimationIndex switch
            {
                1 => EnemyState.Ability1,
                2 => EnemyState.Ability2,
                3 => EnemyState.Ability3,
                _ => throw new Exception("Animation Index is not within ability animation count")
            };

        public void CopyTo(GameObject other)
        {
            var newCopy = other.AddComponent<PerilousStunAttack>();
            newCopy.Cooldown = Cooldown;
            // Params is a class, so the copy shares the same PerilousAttackParams object rather
            // than getting its own.
            newCopy.Params = Params;
            newCopy.AnimationIndex = AnimationIndex;
            _attackModule = GetComponent<AutoAttack>();
        }

        /// <summary>
        /// Unsubscribes before destroying the timer, and destroys the timer only if it is still
        /// enabled.
        /// </summary>
        public override void CleanUp()
        {
            Conductor.StateEntered -= MakeAttackPerilous;

            if (_cooldownTimer.IsSafeEnabled())
                _cooldownTimer.Destroy();


            base.CleanUp();
        }
    }
}

namespace Gameplay.BehaviourModules.PerilousAttacks
{
    /// <summary>
    /// Builds a PerilousStunAttack carrying a single StunStatus effect. Defaults are a 0.1 parry
    /// check duration and a StunDuration of 1.
    /// </summary>
    [Preserve]
    public class PerilousStunAttackImprint : CodeBase.Gameplay.BehaviourModules.Imprints.SimpleImprint<PerilousStunAttack>
    {
        public float ParryCheckDuration = 0.1f;
        public float StunDuration = 1f;
        public int AnimationIndex;

        protected override PerilousStunAttack AddBehaviourComponent(MinionController minionController)
        {
            var monster = base.AddBehaviourComponent(minionController);
            monster.Cooldown = Cooldown;
            monster.AnimationIndex = AnimationIndex;
            // StunDuration is passed as the last argument of EffectDescription.FromId.
            monster.Params = new PerilousAttackParams
            {
                ParryCheckDuration = ParryCheckDuration,
                Effects = new List<EffectDescription>
                    { EffectDescription.FromId(EffectTypeId.StunStatus, 0f, 0f, StunDuration) }
            };
            return monster;
        }
    }
}
