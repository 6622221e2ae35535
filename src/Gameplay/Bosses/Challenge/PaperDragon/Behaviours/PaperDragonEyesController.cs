/*
 * Cycles the dragon's eyes between all closed and partly open. On start every eye closes. After
 * OpenDelay, a number of random eyes chosen by the boss's HP percent opens, and CloseDelay later
 * they all close again, with the loop carried by the single _delayed token. A melee hit on an open
 * eye closes it, cancels the pending step and schedules one eye to reopen after OpenDelay, which
 * then resumes the close cycle.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Common;
using CodeBase.Gameplay.BehaviourModules;
using Common;
using Common.Extensions;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.PaperDragon.Behaviours
{
    public class PaperDragonEyesController : EnemyDependant
    {
        [System.Serializable]
        class EyesOpenByBossHp
        {
            /// <summary>
            /// HP threshold in percent. A setting applies while the boss's HP percent is at or
            /// below it.
            /// </summary>
            public float HpPercent;
            public int EyesOpen;
        }

        public FloatValue CloseDelay = new FloatValue(5);
        public FloatValue OpenDelay  = new FloatValue(1);

        [SerializeField]
        EyesOpenByBossHp[] OpenEyesSettings = System.Array.Empty<EyesOpenByBossHp>();

        PaperDragonEye[] _eyes;
        CodeBase.Common.DelayToken _delayed;

        protected override void OnAwake()
        {
            base.OnAwake();

            _eyes = GetComponentsInChildren<PaperDragonEye>();
            foreach (var eye in _eyes)
            {
                eye.WasHitByMelee += OnEyeHitByMelee;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            CloseAllEyes();
        }

        private void OpenEyes()
        {
            // Converts HP to a percentage: 450 of 1000 max gives 45.
            int eyesOpenCount = GetCountByHpBoss(Monster.CurrentHp / Monster.MaxHp.Effective * 100f);
            OpenEyes(eyesOpenCount);
        }

        private void OpenEyes(int count)
        {
            var eyes = _eyes.PickRandoms(count);
            foreach (var paperDragonEye in eyes)
            {
                paperDragonEye.Open();
            }

            _delayed = global::Common.Delay.For(CloseDelay.Value(), CloseAllEyes);
        }

        private void CloseAllEyes()
        {
            foreach (var eye in _eyes)
            {
                eye.Close();
            }

            // OpenEyes and CloseAllEyes schedule each other, so the cycle keeps running until
            // CleanUp cancels the token.
            _delayed = global::Common.Delay.For(OpenDelay.Value(), OpenEyes);
        }

        private int GetCountByHpBoss(float monsterCurrentHp)
        {
            if (OpenEyesSettings.IsNullOrEmpty())
                return 0;

            int eyesOpen = 0;
            float currentMinimumPercent = float.MaxValue;
            foreach (var openEyesSetting in OpenEyesSettings)
            {
                // Picks the smallest threshold at or above the current percent. With settings (100
                // → 1, 50 → 2, 25 → 3), 40% gives 2 and 60% gives 1. Above every threshold the
                // result stays 0.
                if (openEyesSetting.HpPercent >= monsterCurrentHp && openEyesSetting.HpPercent < currentMinimumPercent)
                {
                    currentMinimumPercent = openEyesSetting.HpPercent;
                    eyesOpen = openEyesSetting.EyesOpen;
                }
            }

            return eyesOpen;
        }

        private void OnEyeHitByMelee(PaperDragonEye paperDragonEye)
        {
            if (paperDragonEye.IsOpen == false)
                return;

            paperDragonEye.Close();

            // Cancelling the pending open or close step keeps two timers from driving the cycle at
            // once.
            _delayed.SafeDestroy();
            _delayed = global::Common.Delay.For(OpenDelay.Value(), () => { OpenEyes(1); });
        }

        public override void CleanUp()
        {
            base.CleanUp();
            foreach (var eye in _eyes)
            {
                eye.WasHitByMelee -= OnEyeHitByMelee;
            }

            _delayed.SafeDestroy();
            _delayed = null;
        }
    }
}
