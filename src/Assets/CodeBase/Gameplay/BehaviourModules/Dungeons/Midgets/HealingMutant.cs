/*
 * On each battle entry of its parent, starts a reactive effect from the mutant heal imprint, with
 * the monster as both source and target.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Dungeons.Midgets
{
    public class HealingMutant : BehaviourModule
    {
        protected override void OnStart()
        {
            base.OnStart();

            Parent.OnEnteredBattle += ActivateHeal;
        }

        private void ActivateHeal()
        {
            CreateEffectEntity.AsReactiveEffect(
                Repo.Effects.ImprintFor(EffectTypeId.MidgetMutantHealOnPlayerHeal), Monster, Monster);
        }
    }
}
