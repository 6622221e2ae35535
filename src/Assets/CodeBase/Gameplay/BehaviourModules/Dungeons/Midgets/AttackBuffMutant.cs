/*
 * On each battle entry of its parent, starts an attack buff effect built from the mutant attack
 * buff imprint, with the monster as both source and target.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Dungeons.Midgets
{
    public class AttackBuffMutant : BehaviourModule
    {
        protected override void OnStart()
        {
            base.OnStart();

            Parent.OnEnteredBattle += ActivateAttackBuff;
        }

        private void ActivateAttackBuff()
        {
            CreateEffectEntity.AsReactiveEffect(
                Repo.Effects.ImprintFor(EffectTypeId.MidgetMutantAttackBuff), Monster, Monster);
        }
    }
}
