/*
 * Casts the Midget boss's Devastate. For each ready, active Devastate ability and each boss not
 * already casting, it may shout, makes the boss cast for the ability's delay, starts a 35 second
 * cooldown and spawns leg vessels under the boss. Vessels are flagged BossAdd, so
 * CountKilledVesselsSystem adds their deaths to the container's KilledVessels counter.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.Common.Extensions;
using Common.Timers.Cooldowns;
using Entitas;
using Gameplay.Bosses.Midgets.Behaviours;
using Gameplay.Components;
using UnityEngine;
using Assets.CodeBase.View.Components;
using View.SceneText;
using CodeBase.Infrastructure.Systems;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
    public class CastDevastateSystem : BufferedExecuteSystem<BossEntity>
    {
        private const float DevastateCooldown = 35f;
        private const string Shouting = "THAT'S ENOUGH!!!";
        
        private readonly SceneTextMaker _sceneTextMaker;

        private readonly IGroup<GameEntity> _bosses;
        private readonly IGroup<BossEntity> _devastateAbilities, _setups;
        private readonly List<GameEntity> _bossBuffer = new List<GameEntity>(1);

        public CastDevastateSystem(GameContext game, BossContext midgetBoss, SceneTextMaker sceneTextMaker)
        {
            _sceneTextMaker = sceneTextMaker;
            _devastateAbilities = midgetBoss.GetGroup(BossMatcher.AllOf(
                BossMatcher.DevastateAbility,
                BossMatcher.Delay,
                BossMatcher.ActiveAbility,
                BossMatcher.Ready));
            // Excluding CastDuration keeps a boss that is already casting from starting Devastate.
            _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable)
                .NoneOf(GameMatcher.CastDuration));
            _setups = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MidgetBossSetup, BossMatcher.BossDependant));
        }

        public override void Execute()
        {
            // GetEntities copies into buffers, so an ability dropping out of its group mid-loop
            // does not disturb iteration.
            foreach (var devastateAbility in _devastateAbilities.GetEntities(Buffer))
                foreach (var boss in _bosses.GetEntities(_bossBuffer))
                foreach (var setup in _setups)
                {
                    Shout(Shouting, boss);
                    boss.CastFor(devastateAbility.Delay);
                    devastateAbility.PutOnCooldown(DevastateCooldown);
                    InitLegVessels(boss, setup.MidgetBossSetup, devastateAbility.Delay);
                    // Clearing Ready removes the ability from _devastateAbilities, so it fires
                    // once until something sets it ready again.
                    devastateAbility.isReady = false;
                }
        }

        /// <summary>
        /// Each vessel is flagged BossDependant and BossAdd, shares the boss material and draws 10
        /// above the boss, e.g. boss order 5 gives vessels order 15.
        /// </summary>
        private static void InitLegVessels(GameEntity boss, MidgetBossSetup setup, float castTime) =>
            CreateVesselContainer(boss, setup, castTime)
                .GetComponentsInChildren<MinionController>()
                .ForEach(vessel => 
                    vessel.Make(x => x.MinionEntity.isBossDependant = true)
                    .Make(x => x.MinionEntity.isBossAdd = true)
                    .Make(x => x.MinionEntity.AddMaterial(boss.Material))
                    .Make(x => x.Graphics.RendererOrder = boss.Appearance.RendererOrder + 10)
                    .Make(x => x.OverridenOrder = boss.Appearance.Order + 10));

        /// <summary>
        /// The container is parented to the boss, and its fuse is set to castTime, the same delay
        /// the boss casts for. Its boss entity holds the object and a KilledVessels counter
        /// starting at 0.
        /// </summary>
        private static GameObject CreateVesselContainer(GameEntity boss, MidgetBossSetup setup, float castTime)
        {
            var go = Assets.CodeBase.Infrastructure.Injected.Instantiate(setup.LegVesselsPrefab, boss.Transform)
                .Make(x => x.AddComponent<SelfDestruct>().SetFuseTime(castTime));
            CreateBossEntity
                .AsBossDependant()
                .AddGameObj(go)
                .AddKilledVessels(0);
            return go;
        }

        private void Shout(string shouting, GameEntity boss)
        {
            // A roll of 0.3 or less passes about 30% of the time; the text appears 1 unit up and
            // 0.5 left of the boss.
            if (Random.Range(0f, 1f) <= 0.3f)
                _sceneTextMaker.Shouting(boss.Transform.position.AddY(1f).AddX(-0.5f), shouting, 2f, Color.red, "-")
                    .Done();
        }
    }
}
