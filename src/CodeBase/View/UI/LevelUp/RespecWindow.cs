/*
 * A respec variant of the level-up window that reuses its rows and refresh logic. It puts the
 * service into respec mode and shows remaining respec points instead of gold. On accept, it takes
 * a respec stone from the inventory if the player has one, then applies. Closing cancels the
 * respec rather than only resetting.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.StaticData.EntityIds;
using Infrastructure.States.GameplayStates;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.UI.LevelUp
{
    public class RespecWindow : LevelUpWindow
    {
        public GameObject SpendHint;
        public TextMeshProUGUI RespecPoints;

        private global::View.Controllers.Items.Inventory _inventory;

        [Inject]
        private void Construct(global::View.Controllers.Items.Inventory inventory)
        {
            _inventory = inventory;
        }

        protected override void OnStart()
        {
            // Replaces the base OnStart without calling it, and refreshes after EnterRespecMode so
            // the rows show respec-mode values rather than those filled at injection.
            _gameplayStateMachine.Enter<SavePointState>();
            _levelUpService.Reset();
            _sounds.SoundUI.Play(global::Sound.GeneralSoundClip.OpenedLevelUpWindow);
            AcceptButton.onClick.AddListener(OnRespecClicked);
            CloseButton.onClick.AddListener(OnCloseClicked);
            _levelUpService.EnterRespecMode();

            RefreshGold();
            RefreshLevel();
            RefreshStats();
        }

        protected override void OnDestroying()
        {
            AcceptButton.onClick.RemoveListener(OnRespecClicked);
            CloseButton.onClick.RemoveListener(OnCloseClicked);
        }

        protected override void RefreshGold()
        {
            RespecPoints.text = _levelUpService.LeftRespecPoints.ToString();
        }

        protected override void RefreshAcceptButton()
        {
            // The hint shows while points remain. Accept appears only once all points are spent
            // and the new level is above 1, so 0 points left at new level 1 keeps it hidden.
            SpendHint.gameObject.SetActive(_levelUpService.LeftRespecPoints > 0);
            AcceptButton.gameObject.SetActive(
                _levelUpService.LeftRespecPoints == 0
                && _levelUpService.NewLevel() > 1
            );
        }

        protected override void OnCloseClicked()
        {
            _gameplayStateMachine.Enter<PlayingState>();
            _sounds.SoundUI.Play(global::Sound.GeneralSoundClip.ClosedLevelUpWindow);
            _levelUpService.CancelRespec();
            _windowService.Close(Type);
        }

        private void OnRespecClicked()
        {
            // The stone is taken only if present; applying goes ahead either way.
            if (Player.Inventory.Contains(ItemPrototypeId.RespecStone))
            {
                _inventory.TakeItem(ItemPrototypeId.RespecStone);
            }

            OnAcceptClicked();
        }
    }
}
