/*
 * Turns a boss's performed-attack flag into a beamed attack: for each active beamed ability it
 * picks one directed attack array at random, creates a boss-dependant entity holding it with the
 * boss as producer, clears the flag and requests a light camera shake.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using static CodeBase.Gameplay.Common.Extensions;
using Entitas;
using Gameplay.DirectedAttacks.Behaviors;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.Systems
{
    public class SetupBeamedAttackSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _bosses;
        private readonly IGroup<BossEntity> _abilities;
        private readonly List<GameEntity> _bossBuffer = new List<GameEntity>(1);

        public SetupBeamedAttackSystem(GameContext game, BossContext boss)
        {
            _bosses = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Boss, GameMatcher.Affectable, GameMatcher.PerformedAttack));
            _abilities = boss.GetGroup(BossMatcher
                .AllOf(BossMatcher.ActiveAbility, BossMatcher.DirectedAttackArrays, BossMatcher.LeechPrinceBeamedAttacksAbility, BossMatcher.BossDependant));
        }

        public void Execute()
        {
            // Bosses are copied into the buffer because clearing PerformedAttack drops them from
            // the group mid-loop.
            foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer))
            {
                foreach (var ability in _abilities)
                {
                    var chosenAttack = ability.DirectedAttackArrays.PickRandom();
                    CreateEntity.AsBossDependant(boss.Affectable)
                        .AddProducer(boss.Affectable)
                        .AddDirectedAttackArray(chosenAttack);

                    // Cleared inside the ability loop, so with two active abilities the same
                    // attack still spawns two arrays and two shakes.
                    boss.isPerformedAttack = false;
                    CreateEntity.AsLightCameraShake();
                }
            }
        }
    }
}
