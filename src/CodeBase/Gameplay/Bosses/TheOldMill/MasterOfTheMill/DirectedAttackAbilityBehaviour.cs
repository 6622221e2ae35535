/*
 * Turns each DirectedAttackContainer found under this object into a boss ability entity when the
 * parent enters battle. The container's ability selects which DirectedAttackN flag goes on the new
 * entity, and its attack arrays are attached to that entity.
 */
using System.Collections.Generic;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.Magician.Behaviours;
using Gameplay.Bosses.Midgets;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    public class DirectedAttackAbilityBehaviour : CodeBase.Gameplay.BehaviourModules.EnemyDependant
    {
        private DirectedAttackContainer[] _attackContainers;
        protected override void OnAwake()
        {
            base.OnAwake();
            // Containers are collected once on awake, so children added later are not picked up.
            _attackContainers = GetComponentsInChildren<DirectedAttackContainer>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            Parent.OnEnteredBattle += SetupDirectedAttacks;
        }

        private void SetupDirectedAttacks()
        {
            // Maps the six directed-attack slots to setters for their matching flag. A container
            // whose ability is not one of these is skipped and creates no entity.
            var dict = new Dictionary<BossAbility, System.Action<BossEntity>>()
            {
                [BossAbility.DirectedAttack1] = e => e.isDirectedAttack1Ability = true,
                [BossAbility.DirectedAttack2] = e => e.isDirectedAttack2Ability = true,
                [BossAbility.DirectedAttack3] = e => e.isDirectedAttack3Ability = true,
                [BossAbility.DirectedAttack4] = e => e.isDirectedAttack4Ability = true,
                [BossAbility.DirectedAttack5] = e => e.isDirectedAttack5Ability = true,
                [BossAbility.DirectedAttack6] = e => e.isDirectedAttack6Ability = true,
            };
            foreach (DirectedAttackContainer container in _attackContainers)
            {
                if (dict.ContainsKey(container.Ability))
                {
                    // Two containers with the same ability each produce a separate entity carrying
                    // the same flag.
                    BossEntity e = CreateBossEntity
                        .AsBossAbility(Monster)
                        .AddDirectedAttackArrays(container.DirectedAttackArrays);
                    dict[container.Ability](e);
                }
            }
        }
    }
}
