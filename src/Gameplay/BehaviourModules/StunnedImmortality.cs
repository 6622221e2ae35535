/*
 * Makes a monster immortal from the start. The first time its HP drops to TriggerHp or below, it
 * sets HP back to TriggerHp, makes the monster invulnerable, hides its bars, applies a stun whose
 * EffectValue is int.MaxValue, and sets the SedateAnimal quest mark. The _stunned flag makes this
 * happen only once. CleanUp destroys the stun effect if it is still alive.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using UnityEngine;
using Common.Timers.Cooldowns;
using Gameplay.Components;

namespace Gameplay.BehaviourModules
{
    public class StunnedImmortality : BehaviourModule
    {
        public float TriggerHp = 10f;

        private EffectEntity _stunEffect;
        private EffectImprint _stunImprint;
        private bool _stunned;

        protected override void OnStart()
        {
            Parent.Monster.SetImmortal(true);
            _stunImprint =
                        Assets.CodeBase.StaticData.Repositories.Effects.Simple.Stun()
                           .With(x => x.EffectValue = int.MaxValue);
        }

        public override void CleanUp()
        {
            base.CleanUp();

            if (_stunEffect != null && _stunEffect.isEnabled)
                _stunEffect.Destroy();
        }

        public override void Update()
        {
            if(_stunned)
                return;

            // Example: with TriggerHp 10 and CurrentHp 7, the stun is applied and HP is set back
            // to 10.
            if (Parent.Monster.CurrentHp <= TriggerHp)
                ApplyStunEffects();
        }

        private void ApplyStunEffects()
        {
            _stunned = true;
            Parent.EnemyUI.HideBars();
            Parent.Monster.CurrentHp = TriggerHp;
            Parent.Monster.SetInvulnerable(true);
            _stunEffect = CreateEffectEntity.AsEffect(_stunImprint, Monster, Monster);
            // Clears the reference when the effect entity is destroyed, so CleanUp's null check
            // skips an effect that is already gone.
            _stunEffect.OnDestroyEntity += i => _stunEffect = null;
            Parent.MinionEntity.ReplaceQuestMark(EntityQuestMark.SedateAnimal);
        }
    }
}
