/*
 * Periodically rolls arena lightning strikes during the mill boss fight. A check is skipped while
 * a crow storm ability is active or while any boss-dependent spell object exists. Otherwise, for
 * each affectable mill boss that is not busy casting, every lightning settings entity rolls a
 * chance that rises as the boss loses health, and on success it spawns at its next picked spawner.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Common.Systems;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.Entitas;
using CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill;
using Common;
using Entitas;
using Mechanics;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.Systems
{
    public class ArenaLightningsSystem : TimerExecuteSystem
    {
        private readonly IGroup<BossEntity> _lightningContainers;
        private readonly IGroup<BossEntity> _crowstormAbilities;
        private readonly IGroup<GameEntity> _bosses;
        private readonly IGroup<BossEntity> _spellObjects;

        /// <summary>
        /// checkInterval, which defaults to one, is handed to the timer base together with the time
        /// service.
        /// </summary>
        public ArenaLightningsSystem(BossContext bossContext, GameContext game, ITime time, float checkInterval = 1f) :
            base(checkInterval, time)
        {
            _lightningContainers = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.LightningSpawners));
            _crowstormAbilities = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.CrowStormAbility, BossMatcher.ActiveAbility));
            _spellObjects = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.BossSpellObject, BossMatcher.BossDependant));
            _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MasterOfTheMillBoss,
                GameMatcher.Affectable));
        }

        protected override void Execute()
        {
            if (_crowstormAbilities.count > 0)
                return;

            if (_spellObjects.count > 0)
                return;


            foreach (GameEntity boss in _bosses)
            {
                if (BossIsCastingSpellsWhereNoLightningsAllowed(boss))
                    continue;
                foreach (BossEntity bossLightningContainer in _lightningContainers)
                {
                    // The chance is Max minus the Min..Max span times the health percentage. With
                    // Min 0.1, Max 0.5 and a percentage of 0.25 it is 0.5 - 0.4 * 0.25 = 0.4; it
                    // falls to Min at a percentage of 1 and reaches Max at 0.
                    if (StaticCleaners.Roll(bossLightningContainer.LightningProcMax -
                                            (bossLightningContainer.LightningProcMax - bossLightningContainer.LightningProcMin) *
                                            boss.Affectable.CurrentHpPercentage))
                    {
                        bossLightningContainer.LightningSpawners.Next().Spawn();
                    }
                }
            }
        }

        private bool BossIsCastingSpellsWhereNoLightningsAllowed(GameEntity boss)
        {
            // The order matters. Ability states always block, the wind check returns before the
            // general cast test can block it, and any other cast blocks.
            if (boss.Conductor.IsInAbilityState())
                return true;
            if (IsCastingWind())
                return false;
            if (boss.Conductor.IsInCastState())
                return true;
            return false;

            bool IsCastingWind()
            {
                return boss.Conductor.IsInState(EnemyState.BeginCast2) ||
                       boss.Conductor.IsInState(EnemyState.Cast2) ||
                       boss.Conductor.IsInState(EnemyState.EndCast2);
            }
        }
    }
}
