/*
 * Base for text widgets that print one hero stat; subclasses only format a StatsWrapper. While the
 * gear panel is visible the text refreshes itself on a timer, and hiding the panel cancels that
 * timer. A level change rewrites the text at once, and destruction unsubscribes both events and
 * cancels the timer.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Model;
using Assets.CodeBase.View.Controllers.Gear;
using CodeBase.Common;
using TMPro;
using UnityEngine;
using Zenject;

namespace View.Controllers.Stats
{
    [RequireComponent(typeof(TMP_Text))]
    public abstract class HeroStatText : MonoBehaviour
    {
        public TMP_Text ValueText;

        private DelayToken _delayed;
        private GearController _gearController;
        private StatsWrapper _statsWrapper;

        [Inject]
        public void Construct(GearController gearController)
        {
            _gearController = gearController;
            // Player.Get must already exist at injection, because its stats are captured here
            // once.
            _statsWrapper = Player.Get.Stats;
            gearController.OnVisibilityChanged += VisibilityChanged;
            _statsWrapper.LevelChanged += OnLevelChanged;
        }

        protected abstract string GetStatValue(StatsWrapper data);
        /// <summary>
        /// Defaults to the GameObject's name.
        /// </summary>
        protected virtual string GetStatLabel() => name;

        private void VisibilityChanged(bool visible)
        {
            if (visible) 
                OnShown();
            else
                OnHide();
        }

        private void OnLevelChanged() => ValueText.text = GetStatValue(_statsWrapper);

        private void OnShown() => UpdateText();

        private void OnHide()
        {
            _delayed.SafeDestroy();
            _delayed = null;
        }

        /// <summary>
        /// Refreshes itself every second; a level change only rewrites the text and starts no
        /// timer of its own.
        /// </summary>
        private void UpdateText()
        {
            ValueText.text = GetStatValue(_statsWrapper);
            // Each call schedules the next one and keeps the token so OnHide can cancel the chain.
            _delayed = Common.Delay.For(1, UpdateText);
        }

        private void OnDestroy()
        {
            _gearController.OnVisibilityChanged -= VisibilityChanged;
            _statsWrapper.LevelChanged -= OnLevelChanged;
            OnHide();
        }
    }
}
