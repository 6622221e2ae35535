/*
 * Credits screen controller. On start it picks one of two achievements from the player's recorded
 * origin choice, logs a localized unlock message and completes that achievement, then after a
 * delay sets pointer-over flags on two other controllers. Its button and the Escape key both
 * return to the main menu through the game state machine.
 */
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Loot;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using StaticData.Repositories;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.Gameplay.Achievements.Systems;

namespace View.Controllers
{
    public class CreditsView : MonoBehaviour
    {
        public Button MainMenuButton;
        
        private GameStateMachine _stateMachine;
        private AchievementsProvider _achievementsProvider;
        private AchievementsRepository _achievementsRepository;

        [Inject]
        public void Construct(AchievementsProvider achievementsProvider, GameStateMachine stateMachine)
        {
            _achievementsProvider = achievementsProvider;
            // The repository comes from the static Repo rather than being injected, so
            // Repo.Achievements must be filled before injection.
            _achievementsRepository = Repo.Achievements;
            _stateMachine = stateMachine;
        }

        private void Start()
        {
            // With no player, no achievement is granted and the delayed flag change is never
            // scheduled.
            if (Player.Get == null)
            {
                return;
            }

            // If the origin choices contain SoldFriendsToGreed the Gold achievement is chosen;
            // otherwise, including when no origin choice is recorded, the Soul one.
            AchievementTypeId achievementToDisclose = Player.Get.Knowledge.Choices.PlaceOfOrigin.Contains(CodeBase.Data.Knowledge.Choice.SoldFriendsToGreed) ? AchievementTypeId.GoldOrSoul_Gold : AchievementTypeId.GoldOrSoul_Soul;
            var achievement = _achievementsRepository[achievementToDisclose];
            var message = string.Format(ScenarioExtensions.LocalizeOrWarnAndUseTerm("SceneMessag/AchievementUnlocked"), achievement.Name);

            Debug.Log(message);

            // Recomputes the same id as above and completes it.
            _achievementsProvider.Complete(Player.Get.Knowledge.Choices.PlaceOfOrigin.Contains(CodeBase.Data.Knowledge.Choice.SoldFriendsToGreed) ? AchievementTypeId.GoldOrSoul_Gold : AchievementTypeId.GoldOrSoul_Soul);
            // The Invoke delay is in seconds, so the flags change 120 seconds after Start.
            Invoke(nameof(TurnOnCursorOverFlags), 120);
        }

        private void Awake()
        {
            MainMenuButton.onClick.AddListener(LoadMainMenu);
        }

        private void OnDestroy() =>
            MainMenuButton.onClick.RemoveListener(LoadMainMenu);

        public void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
                LoadMainMenu();
        }

        private void LoadMainMenu() => 
            _stateMachine.Enter<MainMenuState>();
        
        private void TurnOnCursorOverFlags()
        {
            Lock.HasPointerOver = true;
            LootContainerController.HasPointerOver = true;
        }
    }
}
