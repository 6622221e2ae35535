/*
 * A window where the player spends gold on primary stats to level up, showing the current and new
 * level, gold, price and the derived stats. Injection stores the services, binds each primary stat
 * row to the plus, minus and hover handlers, and fills every text from the level-up service.
 * Opening enters the save-point gameplay state and resets pending changes. Each click changes the
 * service's pending state and then redraws gold, level and all rows, so the numbers shown always
 * come from the service. Accept applies the changes, may raise level achievements, and then closes
 * through the same path as the close button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.Entitas;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Sound;
using CodeBase.View.UI.WindowService;
using Data.Stats;
using Infrastructure.States.GameplayStates;
using Mechanics;
using Sound;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.UI.LevelUp
{
    public class LevelUpWindow : BaseWindow
    {
        public Button AcceptButton;
        public Image Hint;
        public TextMeshProUGUI AcceptText;
        public Button CloseButton;
        public TextMeshProUGUI CurrentLevelText;
        public TextMeshProUGUI NewLevelText;
        public TextMeshProUGUI CurrentGoldText;
        public TextMeshProUGUI UpgradePriceText;
        public UpgradeableStat Strength;
        public UpgradeableStat Agility;
        public UpgradeableStat Vitality;
        public UpgradeableStat Intelligence;
        public DependingStat HP;
        public DependingStat HPRegen;
        public DependingStat Armor;
        public DependingStat Damage;
        public DependingStat Stamina;
        public DependingStat StaminaRegen;
        public DependingStat ElementalResist;
        public DependingStat SpellPower;
        public DependingStat RingUpgradeChance;

        /// <summary>
        /// Protected so RespecWindow can drive the same services and state machine.
        /// </summary>
        protected LevelUpService _levelUpService;
        protected IWindowService _windowService;
        protected ISoundService _sounds;
        protected GameplayStateMachine _gameplayStateMachine;
        /// <summary>
        /// Built once in SetupStats; refresh and hover code iterate these lists rather than the
        /// named fields.
        /// </summary>
        private List<UpgradeableStat> _primaryStats = new();
        private List<DependingStat> _dependingStats = new();


        /// <summary>
        /// Fills every row and text as soon as the dependencies arrive, so the window shows values
        /// before any click.
        /// </summary>
        [Inject]
        private void Construct(
            LevelUpService levelUpService,
            IWindowService windowService,
            ISoundService sounds,
            GameplayStateMachine gameplayStateMachine
        )
        {
            _levelUpService = levelUpService;
            _windowService = windowService;
            _sounds = sounds;
            _gameplayStateMachine = gameplayStateMachine;

            SetupStats();
            RefreshGold();
            RefreshLevel();
            RefreshStats();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Entering SavePointState and resetting the service starts each opening with no
            // pending upgrades; the listeners added here are removed in OnDestroying.
            _gameplayStateMachine.Enter<SavePointState>();
            _levelUpService.Reset();
            _sounds.SoundUI.Play(GeneralSoundClip.OpenedLevelUpWindow);
            AcceptButton.onClick.AddListener(OnAcceptClicked);
            CloseButton.onClick.AddListener(OnCloseClicked);
        }

        protected override void OnDestroying()
        {
            AcceptButton.onClick.RemoveListener(OnAcceptClicked);
            CloseButton.onClick.RemoveListener(OnCloseClicked);
        }

        private void SetupStats()
        {
            _primaryStats.Add(Strength);
            _primaryStats.Add(Agility);
            _primaryStats.Add(Vitality);
            _primaryStats.Add(Intelligence);
            foreach (var primaryStat in _primaryStats)
            {
                // Each primary row gets the window's handlers and its current base value, which it
                // keeps as the baseline for colouring later changes.
                primaryStat.Setup(OnPlusClicked, OnMinusClicked, OnHover,
                    _levelUpService.CurrentStat(primaryStat.StatId).Base);
            }

            _dependingStats.Add(HP);
            _dependingStats.Add(HPRegen);
            _dependingStats.Add(Armor);
            _dependingStats.Add(Damage);
            _dependingStats.Add(Stamina);
            _dependingStats.Add(StaminaRegen);
            _dependingStats.Add(ElementalResist);
            _dependingStats.Add(RingUpgradeChance);
            _dependingStats.Add(SpellPower);
            // Must run after the list is filled, since it reads the rows from _dependingStats.
            SetupDependingStats();
        }

        /// <summary>
        /// Virtual so RespecWindow can show respec points instead of gold and price.
        /// </summary>
        protected virtual void RefreshGold()
        {
            CurrentGoldText.text = _levelUpService.CurrentGold.ToString();
            UpgradePriceText.text = _levelUpService.NextPrice.ToString();
        }

        protected void RefreshLevel()
        {
            CurrentLevelText.text = _levelUpService.CurrentLevel.ToString();
            NewLevelText.text = _levelUpService.NewLevel().ToString();
        }

        protected void RefreshStats()
        {
            RefreshPrimaryStats();
            RefreshDependingStats();
            RefreshAcceptButton();
        }

        protected virtual void RefreshAcceptButton()
        {
            // Accept is usable only while some gold is pending; otherwise its text and hint fade
            // to alpha 100 of 255.
            AcceptButton.interactable = _levelUpService.SpentGold > 0;
            AcceptText.color = _levelUpService.SpentGold > 0
                ? new Color32(251, 219, 73, 255)
                : new Color32(251, 219, 73, 100);
            Hint.color = _levelUpService.SpentGold > 0
                ? new Color32(255, 255, 255, 255)
                : new Color32(255, 255, 255, 100);
        }

        private void RefreshPrimaryStats()
        {
            foreach (var primaryStat in _primaryStats)
            {
                // A null result leaves the row's last shown value, but its buttons are still
                // refreshed below.
                var value = _levelUpService.ChangedStat(primaryStat.StatId);
                if (value != null)
                {
                    primaryStat.SetValue(value.Base);
                }

                RefreshPlusButton(primaryStat);
                RefreshMinusButton(primaryStat);
            }
        }

        private void SetupDependingStats()
        {
            // Rows whose StatId is MinDamage or MaxDamage are skipped here; damage is shown as one
            // combined range instead.
            foreach (var dependingStat in _dependingStats.Where(x =>
                         x.StatId != StatsMain.MinDamage && x.StatId != StatsMain.MaxDamage))
            {
                var stat = _levelUpService.CurrentStat(dependingStat.StatId);
                dependingStat.Setup(
                    stat.Base.FormatFor(dependingStat.StatId),
                    stat.Effective.FormatFor(dependingStat.StatId)
                );
            }

            var minDamageStat = _levelUpService.CurrentStat(StatsMain.MinDamage);
            var maxDamageStat = _levelUpService.CurrentStat(StatsMain.MaxDamage);
            // Both bounds are rounded to whole numbers, so a Base of 12.4 and 18.6 reads "12-19";
            // the new text uses the Effective values.
            var currentDamageText = string.Format("{0:0}-{1:0}", minDamageStat.Base, maxDamageStat.Base);
            var newDamageText = string.Format(
                "{0:0}-{1:0}",
                minDamageStat.Effective,
                maxDamageStat.Effective
            );
            Damage.Setup(currentDamageText, newDamageText);
        }

        private void RefreshDependingStats()
        {
            foreach (var dependingStat in _dependingStats.Where(x =>
                         x.StatId != StatsMain.MinDamage && x.StatId != StatsMain.MaxDamage))
            {
                // Rows with no changed value keep what they show; IsStatChanged lets the row mark
                // a differing value.
                var value = _levelUpService.ChangedStat(dependingStat.StatId);
                if (value != null)
                {
                    dependingStat.SetValues(
                        value.Base.FormatFor(dependingStat.StatId),
                        value.Effective.FormatFor(dependingStat.StatId),
                        _levelUpService.IsStatChanged(dependingStat.StatId)
                    );
                }
            }

            var minDamageStat = _levelUpService.ChangedStat(StatsMain.MinDamage);
            var maxDamageStat = _levelUpService.ChangedStat(StatsMain.MaxDamage);
            // Damage is redrawn only when both bounds have changed values; it counts as changed if
            // either bound moved.
            if (maxDamageStat != null && minDamageStat != null)
            {
                var changed = _levelUpService.IsStatChanged(StatsMain.MinDamage)
                              || _levelUpService.IsStatChanged(StatsMain.MaxDamage);
                var currentDamageText = string.Format(
                    "{0:0}-{1:0}",
                    minDamageStat.Base,
                    maxDamageStat.Base
                );
                var newDamageText = string.Format(
                    "{0:0}-{1:0}",
                    minDamageStat.Effective,
                    maxDamageStat.Effective
                );
                Damage.SetValues(currentDamageText, newDamageText, changed);
            }
        }

        private void RefreshPlusButton(UpgradeableStat primaryStat)
        {
            // Buttons follow the service's rules each refresh, so limits such as gold run out
            // disable them at once.
            if (_levelUpService.StatCanBeIncreased(primaryStat.StatId))
            {
                primaryStat.EnablePlusButton();
                return;
            }

            primaryStat.DisablePlusButton();
        }

        private void RefreshMinusButton(UpgradeableStat primaryStat)
        {
            if (_levelUpService.StatCanBeDecreased(primaryStat.StatId))
            {
                primaryStat.EnableMinusButton();
                return;
            }

            primaryStat.DisableMinusButton();
        }

        private void OnPlusClicked(StatsMain statId)
        {
            // The service changes first, then all three refreshes run so gold, level and every row
            // match the new pending state.
            _levelUpService.UpStat(statId);
            RefreshGold();
            RefreshLevel();
            RefreshStats();
        }

        private void OnMinusClicked(StatsMain statId)
        {
            _levelUpService.DownStat(statId);
            RefreshGold();
            RefreshLevel();
            RefreshStats();
        }

        private void OnHover(bool on, StatsMain statId)
        {
            // Clearing other highlighted rows first leaves only the hovered stat's dependents lit.
            if (on)
            {
                UnhighlightOtherStats(statId);
            }

            // Dependents with no matching row are ignored through the null-conditional call.
            foreach (var depending in _levelUpService.GetDepending(statId))
            {
                if (on)
                    _dependingStats.FirstOrDefault(x => x.StatId == depending)?.HighlightStat();
                else
                    _dependingStats.FirstOrDefault(x => x.StatId == depending)?.UnhighlightStat();
            }
        }

        private void UnhighlightOtherStats(StatsMain statId)
        {
            // Each highlighted row other than the hovered one is cleared together with all of its
            // depending rows.
            foreach (var primaryStat in _primaryStats.Where(primaryStat =>
                         primaryStat.IsHighlighted && primaryStat.StatId != statId))
            {
                primaryStat.UnhighlightStat();

                foreach (var depending in _levelUpService.GetDepending(primaryStat.StatId))
                {
                    _dependingStats.FirstOrDefault(x => x.StatId == depending)?.UnhighlightStat();
                }
            }
        }

        protected void OnAcceptClicked()
        {
            // Applies pending upgrades, then checks the level after applying: 20 or more sends a
            // LevelUp20 update and 40 or more also sends LevelUp40, so level 42 raises both.
            _gameplayStateMachine.Enter<PlayingState>();
            _levelUpService.Apply();
            if (_levelUpService.CurrentLevel >= 20)
            {
                CreateEntity.AsAchievementUpdate(
                    AchievementTypeId.LevelUp20,
                    1
                );
            }

            if (_levelUpService.CurrentLevel >= 40)
            {
                CreateEntity.AsAchievementUpdate(
                    AchievementTypeId.LevelUp40,
                    1
                );
            }

            _sounds.SoundUI.Play(GeneralSoundClip.WoundFound);
            // Closing then plays the close sound, enters PlayingState again, resets the service
            // and closes the window.
            OnCloseClicked();
        }

        /// <summary>
        /// Virtual so RespecWindow can cancel the respec instead of only resetting.
        /// </summary>
        protected virtual void OnCloseClicked()
        {
            _sounds.SoundUI.Play(GeneralSoundClip.ClosedLevelUpWindow);
            _gameplayStateMachine.Enter<PlayingState>();
            _levelUpService.Reset();
            _windowService.Close(Type);
        }
    }
}
