/*
 * For each ready, active beamed-attack ability, makes every boss with a conductor play attack
 * animation 1 and clears the ability's Ready flag. Entities are copied into Buffer first because
 * clearing Ready removes them from the group; with no boss present the ability stays ready for the
 * next run.
 */
using CodeBase.Infrastructure.Systems;
using static CodeBase.Gameplay.Common.Extensions;
using Entitas;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.Systems
{
    public class BeamedAttackSystem : BufferedExecuteSystem<BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;
        private readonly IGroup<BossEntity> _abilities;

        public BeamedAttackSystem(GameContext game, BossContext boss)
        {
            _abilities = boss.GetGroup(BossMatcher
                .AllOf(BossMatcher.ActiveAbility, BossMatcher.Ready, BossMatcher.LeechPrinceBeamedAttacksAbility, BossMatcher.BossDependant));
            _bosses = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.Affectable));
        }

        public override void Execute()
        {
            foreach (BossEntity ability in _abilities.GetEntities(Buffer))
            {
                foreach (var boss in _bosses)
                {
                    boss.Conductor.PlayAttack(1);
                    ability.isReady = false;
                }
            }
        }
    }
}
