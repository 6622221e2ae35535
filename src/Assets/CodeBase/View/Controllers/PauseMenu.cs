/*
 * Pause screen that wires its buttons on enable and unwires them on disable. Continue and Settings
 * switch gameplay states, while Main Menu, Quit and Restore first ask for confirmation through the
 * shared AlertDialog and act only on OK. Restore is shown only when the current profile has a
 * backup. A wiki indicator tracks unread entries through the wiki service's Changed event for as
 * long as the menu is enabled.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Gameplay.Wiki;
using CodeBase.Infrastructure.AssetManagement;
using CodeBase.View.UI.WindowService;
using Data.Services;
using Infrastructure.States;
using UnityEngine;
using UnityEngine.UI;
using View.UI.UIControls;
using Zenject;

namespace Assets.CodeBase.View.Controllers
{
  public class PauseMenu : MonoBehaviour
  {
    public Button ContinueButton;
    public Button RestoreButton;
    public Button SettingsButton;
    public Button BackToMainMenu;
    public Button QuitGameButton;
    public Button WikiButton;
    public AlertDialog AlertDialog;
    public GameObject NewEntriesIndicator;

    /// <summary>
    /// Two machines: gameplay states for the pause and settings screens, game states for restart
    /// and reload.
    /// </summary>
    private GameplayStateMachine _gameplayStateMachine;
    private GameStateMachine _gameStateMachine;
    private IWindowService _windowService;
    private IWikiService _wikiService;
    private IReadWriteProgressService _readWriteProgressService;
    private IProgressService _progressService;
    
    [Inject]
    private void Construct(GameplayStateMachine gameplayStateMachine, GameStateMachine gameStateMachine,
      IWindowService windowService, IWikiService wikiService, IReadWriteProgressService readWriteProgressService, IProgressService progressService)
    {
      _gameStateMachine = gameStateMachine;
      _gameplayStateMachine = gameplayStateMachine;
      _windowService = windowService;
      _wikiService = wikiService;
      _readWriteProgressService = readWriteProgressService;
      _progressService = progressService;
    }

    private void OnEnable()
    {
      ContinueButton.onClick.AddListener(OnContinueClick);
      SettingsButton.onClick.AddListener(OnSettingsClick);
      BackToMainMenu.onClick.AddListener(OnBackToMainMenuClick);
      QuitGameButton.onClick.AddListener(OnQuitGameClick);
      WikiButton.onClick.AddListener(OnWikiClick);
      RestoreButton.onClick.AddListener(OnRestoreButtonClick);

      // Checked on each enable, so a backup made while the menu was hidden is picked up the next
      // time it opens.
      RestoreButton.gameObject.SetActive(_readWriteProgressService.HasBackup(_progressService.Progress.Profile));

      _wikiService.Changed += OnWikiChanged;
      
      // Sets the indicator immediately instead of waiting for a Changed event.
      UpdateIndicator();
    }

    private void OnDisable()
    {
      ContinueButton.onClick.RemoveListener(OnContinueClick);
      SettingsButton.onClick.RemoveListener(OnSettingsClick);
      BackToMainMenu.onClick.RemoveListener(OnBackToMainMenuClick);
      QuitGameButton.onClick.RemoveListener(OnQuitGameClick);
      WikiButton.onClick.RemoveListener(OnWikiClick);
      RestoreButton.onClick.RemoveListener(OnRestoreButtonClick);
      
      _wikiService.Changed -= OnWikiChanged;
      
      // Closes a still-open confirmation so it does not stay on screen after the menu goes away.
      if(AlertDialog.gameObject.activeSelf)
        AlertDialog.Close();

    }

    private void OnContinueClick() => 
      _gameplayStateMachine.Enter<global::Infrastructure.States.GameplayStates.PlayingState>();

    private void OnSettingsClick() => 
      _gameplayStateMachine.Enter<global::Infrastructure.States.GameplayStates.SettingsMenuState>();

    private void OnRestoreButtonClick()
    {
      // Each text is looked up by key, and the English string is passed alongside it to
      // LocalizeOrWarnAndUse.
      AlertDialog.Builder
        .Message("Menues/Pause/RestoreAlert".LocalizeOrWarnAndUse("Are you sure? All location progress will be lost!"))
        .Header("Menues/AlertDialog/restarting_loacation".LocalizeOrWarnAndUse("RESTARTING  LOCATION"))
        .CancelButton()
        .OkButton(Restore)
        .Show();
    }

    private void OnBackToMainMenuClick() => 
      AlertDialog.Builder
        .Message("Menues/Pause/Continue".LocalizeOrWarnAndUse(
          "Are you sure? All progress after last Wound (or Weak Wound) will be lost!"))
        .Header("Menues/AlertDialog/leaving_game".LocalizeOrWarnAndUse("LEAVING GAME"))
        .CancelButton()
        .OkButton(ExitGameState)
        .Show();

    /// <summary>
    /// Uses the same message and header as the main menu confirmation; on OK Application.Quit runs,
    /// which the Unity editor ignores.
    /// </summary>
    private void OnQuitGameClick() => 
      AlertDialog.Builder
        .Message("Menues/Pause/Continue".LocalizeOrWarnAndUse(
          "Are you sure? All progress after last Wound (or Weak Wound) will be lost!"))
        .Header("Menues/AlertDialog/leaving_game".LocalizeOrWarnAndUse("LEAVING GAME"))
        .CancelButton()
        .OkButton(Application.Quit)
        .Show();

    private void OnWikiClick() => 
      _windowService.Open(WindowTypeId.Wiki);

    private void OnWikiChanged() => 
      UpdateIndicator();

    private void UpdateIndicator() => 
      NewEntriesIndicator.SetActive(_wikiService.HasUnreadEntries());

    /// <summary>
    /// Reached only through the OK button of the main menu confirmation.
    /// </summary>
    private void ExitGameState() =>
      _gameStateMachine.Enter<global::CodeBase.Infrastructure.States.GameStates.RestartGameState>();

    /// <summary>
    /// Restores the profile's progress from backup first, then enters the hard reload state;
    /// swapping the two calls would reload before the data is restored.
    /// </summary>
    private void Restore()
    {
      _readWriteProgressService.Restore(_progressService.Progress.Profile);
      _gameStateMachine.Enter<global::CodeBase.Infrastructure.States.GameStates.HardReloadGameState>();
    }
  }
}
