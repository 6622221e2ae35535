/*
 * Base for components that call Run on a schedule. When enabled, it waits SpawnDelay, then calls
 * Run once every SpawnPeriod, either forever or until Count reaches SpawnCount. Count is never
 * reset here, so enabling the component again continues from the old count.
 */
using System.Collections;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Gameplay.Projectiles
{
    public abstract class PeriodicScheduler : ControllerBase
    {
        public Common.FloatValue SpawnDelay = new(1f);
        public Common.FloatValue SpawnPeriod = new(10f);
        public bool EndlessSpawn = true;
        public int SpawnCount;

        public int Count;

        protected abstract void Run();

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // With EndlessSpawn false and SpawnCount 3, Run happens three times; after that,
            // enabling the component again starts nothing, because Count is already 3.
            if (!NeedMore())
            {
                return;
            }

            StartCoroutine(Schedule());
        }

        private IEnumerator Schedule()
        {
            // The delay is applied once, before the first run only.
            yield return new WaitForSeconds(SpawnDelay.Value());
            while (NeedMore())
            {
                Run();
                Count++;
                yield return new WaitForSeconds(SpawnPeriod.Value());
            }

            yield return null;
        }

        protected virtual void FinishSchedule()
        {
        }

        private bool NeedMore() => EndlessSpawn || Count < SpawnCount;
    }
}
