/*
 * Kills KillTarget once every KillReporter under this object has resolved its KilledPromise,
 * either at once or after KillDelay seconds.
 */
using System.Linq;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Enemies;
using Common;
using RSG;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class KillOnGroupDestroyed : MonoBehaviour
    {
        public MinionController KillTarget;
        public float KillDelay;

        private System.Collections.Generic.List<KillReporter> _reporters;

        private void Awake()
        {
            // Collected in Awake so Start can combine the promises. Only reporters that are active
            // at this point are found, and reporters added later are not counted.
            _reporters = GetComponentsInChildren<KillReporter>().ToList();
        }

        public void Start()
        {
            Promise.All(_reporters.Select(x => x.KilledPromise))
                .Done(Kill);
        }

        private void Kill()
        {
            // A zero or negative delay kills within the same call.
            if (KillDelay <= 0)
            {
                KillTarget.KillMonster();
                return;
            }

            Delay.For(KillDelay, KillTarget.KillMonster);
        }
    }
}
