/*
 * Speeds a monster up as it loses health by rewriting its Swiftness modifier every frame.
 */
using Assets.CodeBase.Gameplay.BehaviourModules;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Common
{
    public class EnrageBehaviour : EnemyDependant
    {
        public float SwiftnessIncStart;
        public float SwiftnessIncEnd = 1f;

        public override void Update()
        {
            base.Update();
            if (Monster == null || Monster.IsDead)
                return;

            // The interpolation runs on missing health. With a start of 0 and an end of 1, 25%
            // health gives a modifier of 0.75, and full health gives the start value.
            Monster.MainStats[StatsMain.Swiftness].Mod =
                Mathf.Lerp(SwiftnessIncStart, SwiftnessIncEnd, 1f - Monster.CurrentHpPercentage);
        }
    }
}
