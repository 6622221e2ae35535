/*
 * Makes a monster a boss when its parent enters battle. It adds stun and freeze effect types to
 * the monster's immunity list and gives the configured HP phase conditions to the minion entity,
 * keyed by phase. The battle handler is attached in OnStart and detached in CleanUp.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Bosses.PhaseConditions;
using Sirenix.OdinInspector;

namespace Gameplay.Bosses.Common
{
    public class BossBehaviour : BehaviourModule
    {
        public List<HpPhaseCondition> PhaseConditions;

        protected override void OnStart()
        {
            base.OnStart();
            Parent.OnEnteredBattle += EnterBattleAsBoss;
        }

        private void EnterBattleAsBoss()
        {
            // AddRange appends these types to any immunities the monster already has.
            Monster.State.ImmunityToEffects.AddRange(new[]
            {
                EffectTypeId.Stun,
                EffectTypeId.StunStatus,
                EffectTypeId.FreezeApplier,
                EffectTypeId.FreezeBuildupGainer,
                EffectTypeId.Freeze
            });
            
            // ToDictionary throws if two conditions share a Phase, so each phase may appear only
            // once in the list.
            Parent.MinionEntity.AddPhaseHpConditions(PhaseConditions.ToDictionary(x => x.Phase, x => x));
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Parent.OnEnteredBattle -= EnterBattleAsBoss;
        }
    }
}
