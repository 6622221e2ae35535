/*
 * Holds one companion's spawn settings and its countdown. Initialize starts the countdown at
 * InitialDelay, and Update lowers it by game delta time until it reaches zero. When IsReady is
 * true, the owner spawns the companion and calls RewindupCooldown.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.Infrastructure;
using CodeBase.View.Components.BossStuff;
using Common;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Companions
{
    [Serializable]
    public class LastFightCompanion
    {
        public GameObject Prefab;
        public Transform SpawnPoint;
        public FloatValue Cooldown;

        public FloatValue InitialDelay = new FloatValue(5);
        private float _cooldownLeft;

        private MinionController _boss;

        public bool IsReady => _cooldownLeft <= 0;

        public void Initialize(MinionController bossController)
        {
            _boss = bossController;
            SetInitialCooldown();
        }

        /// <summary>
        /// Each spawn gets a BossDependantGameObject whose Parent is the boss passed to Initialize,
        /// so Initialize must run first.
        /// </summary>
        public void Spawn() =>
            Injected
                .Instantiate(Prefab, SpawnPoint.position, Quaternion.identity)
                .With(x => x.AddComponent<BossDependantGameObject>()
                .With(d => d.Parent = _boss));

        public void RewindupCooldown() => 
            _cooldownLeft = Cooldown.Value();

        public void Update()
        {
            if (!IsReady)
                _cooldownLeft -= Assets.CodeBase.Common.Game.Time.DeltaTime;
        }

        private void SetInitialCooldown() =>
            _cooldownLeft = InitialDelay.Value();
    }
}
