/*
 * Reacts when a boss ability entity becomes both UltimateSwordAbility and Ready. It spends the
 * ability and tells every game entity that is both Boss and Affectable to play its ultimate
 * through UltimateSwordAbilityBehaviour.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common;
using Common.Timers.Cooldowns;
using Entitas;
using Gameplay.Components;
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.FishermenTown.WitchhunterStorgz.Systems
{
    public class UltimateSwordAbilitySystem : ReactiveSystem<BossEntity>
    {
        private readonly GameContext _game;
        private readonly IGroup<GameEntity> _bosses;

        public UltimateSwordAbilitySystem(BossContext boss, GameContext game) : base(boss)
        {
            _game = game;
            _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable));
        }

        protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
            context.CreateCollector(BossMatcher.AllOf(BossMatcher.UltimateSwordAbility, BossMatcher.Ready)
                .Added());

        /// <summary>
        /// Rechecked at execute time because the flags may have been removed after the collector
        /// picked up the entity.
        /// </summary>
        protected override bool Filter(BossEntity entity) =>
            entity.isUltimateSwordAbility && entity.isReady;

        protected override void Execute(List<BossEntity> abilities)
        {
            foreach (var ability in abilities)
            {
                // Readiness and cooldown are set inside the target loop. With no matching boss the
                // ability stays ready, and with several bosses the cooldown is applied again for
                // each one. Monsters without the behaviour are skipped by the ?. call.
                foreach (var target in _bosses)
                {
                    ability.isReady = false;
                    ability.PutOnCooldown(ability.CooldownDuration);
                        
                    target.GameMonster.GetBehaviour<UltimateSwordAbilityBehaviour>()?.PlayUltimate();
                }
            }
        }
    }
}
