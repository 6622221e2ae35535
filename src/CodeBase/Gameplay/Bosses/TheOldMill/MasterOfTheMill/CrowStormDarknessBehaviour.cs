/*
 * Stages the darkness phase of the crow storm: a torch cursor comes on at once, the crow overlay
 * fades in after a delay, and vessel ravens are spawned along distinct waypoint routes. Activate
 * starts the timed chain, SpawnVesselRavens adds more ravens on demand, Deactivate fades
 * everything out and CleanUp hides it instantly. Spawned ravens are registered with the injected
 * enemy pack and flagged as boss adds.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common.Behaviours;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.Infrastructure;
using CodeBase.View.TechArt.PostProcessing.TorchCursor;
using CodeBase.Common;
using Common;
using Gameplay.Components;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    public class CrowStormDarknessBehaviour : BehaviourModule
    {
        public GameObject Crows;
        public TorchCursorToggle TorchCursorToggle;
        public float DarknessDelay;
        public MinionController RavenPrefab;
        public List<global::View.Components.WayPoints.TransformsArray> UniqueRavenPaths;
        public AudioSource AmbientAudio;
        private EnemyPackController _enemyPack;

        /// <summary>
        /// There is one route per raven, so the number of routes caps how many vessel ravens a
        /// single spawn call can create.
        /// </summary>
        public int VesselCount => UniqueRavenPaths.Count;

        [Inject]
        private void Construct(EnemyPackController enemyPack)
        {
            _enemyPack = enemyPack;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // A zero duration makes the crows transparent immediately, so the later fade starts
            // from invisible.
            Crows.LeanAlpha(0, 0);
        }

        public void Activate()
        {
            TorchCursorToggle.Activate();
            Delay
                .WithCoroutineFor(DarknessDelay, this)
                .Done(FadeInDarkness);
        }

        public void SpawnVesselRavens(int count)
        {
            // This is clamped because CreateRavens indexes the shuffled routes; asking for 5 with
            // 3 routes spawns 3.
            if (count > VesselCount)
            {
                count = VesselCount;
            }

            CreateRavens(count);
        }

        private void FadeInDarkness()
        {
            AmbientAudio.enabled = true;
            Crows.SetActive(true);
            Crows.LeanAlpha(1, 0.75f);

            // Ravens arrive 1.5 seconds after the fade starts, and the fade itself lasts 0.75
            // seconds.
            Delay
                .WithCoroutineFor(1.5f, this)
                .Done(SpawnStartVesselRavens);
        }

        private void SpawnStartVesselRavens()
        {
            CreateRavens(VesselCount);
        }

        private void CreateRavens(int count)
        {
            // Shuffling and then taking the first count entries gives each raven in this call its
            // own random route, and each raven starts at its route's first waypoint.
            IList<global::View.Components.WayPoints.TransformsArray> shuffle = UniqueRavenPaths.Shuffle();
            for (var i = 0; i < count; i++)
            {
                global::View.Components.WayPoints.TransformsArray path = shuffle[i];
                MinionController raven = RavenPrefab.Instantiate(path[0].position, Quaternion.identity);
                raven.MinionEntity.isBossDependant = true;
                raven.MinionEntity.isBossAdd = true;
                raven.MinionEntity.isVesselRaven = true;
                _enemyPack.Register(raven);
                raven.EnteredBattle();
                raven.GetComponent<MovingOnRoute>().WayPoints = path;
            }
        }

        public void Deactivate()
        {
            AmbientAudio.enabled = false;

            // The object is deactivated only when the one-second fade completes; CleanUp skips the
            // fade and hides it at once.
            Crows
                .LeanAlpha(0, 1)
                .setOnComplete(() => { Crows.SetActive(false); });

            TorchCursorToggle.Deactivate();
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Crows.SetActive(false);
            TorchCursorToggle.DeactivateImmediate();
        }
    }
}
