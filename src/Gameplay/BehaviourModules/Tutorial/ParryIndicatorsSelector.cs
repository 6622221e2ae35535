/*
 * Parry indicator that forwards each Show call to one of two single indicators, chosen from the
 * gameplay settings each time Show is called.
 */
using CodeBase.Gameplay.BehaviourModules.ParryIndication;
using CodeBase.Settings;
using Gameplay.BehaviourModules.Tutorial.Behaviours;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Tutorial
{
    public class ParryIndicatorsSelector : ParryIndicator
    {
        public SingleParryIndicator TimingParryIndicator;
        public SingleParryIndicator NoTimingParryIndicator;
        
        private GameplaySettings _settings;
        
        [Inject]
        private void Construct(ISettings settings) =>
            _settings = settings.Gameplay;
        
        public override void Show(Vector3 position, float duration)
        {
            if(Timing())
                TimingParryIndicator.Show(position, duration);
            else
                NoTimingParryIndicator.Show(position, duration);
        }
        
        /// <summary>
        /// Only a setting value of exactly 1 selects the timing indicator. Any other value, such as
        /// 0 or 2, shows the no-timing one.
        /// </summary>
        private bool Timing() =>
            _settings.ParryIndicatorSettings.Value == 1;
    }
}
