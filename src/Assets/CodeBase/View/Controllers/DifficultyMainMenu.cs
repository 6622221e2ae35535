/*
 * Runs a settings screen that replaces the main buttons while it is active. Enabling it hides
 * them, hooks up Back, Apply and Defaults, and enables the settings views beneath it; disabling it
 * undoes each step. Back, also triggered by Escape, calls _settings.Update() and returns to the
 * profile menu, while Apply applies the settings and enters IntroState.
 */
using Assets.CodeBase.Common.Extensions;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using CodeBase.Settings;
using CodeBase.View.Controllers.Profiles;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.Controllers
{
  public class DifficultyMainMenu : MonoBehaviour
  {
    public GameObject MainButtons;
    public CreateProfileMenu CreateProfileMenu;
    public Button BackButton;
    public Button ApplyButton;
    public Button DefaultsButton;
    private ISettings _settings;
    private GameStateMachine _stateMachine;

    [Inject]
    private void Construct(ISettings settings, GameStateMachine stateMachine)
    {
      _settings = settings;
      _stateMachine = stateMachine;
    }

    private void OnEnable()
    {
      MainButtons.SetActive(false);
      BackButton.onClick.AddListener(OnBackClick);
      ApplyButton.onClick.AddListener(OnApplyClick);
      DefaultsButton.onClick.AddListener(OnDefaultsClick);

      EnableSettingsView();
    }

    private void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
      {
        OnBackClick();
      }
    }

    private void OnDisable()
    {
      MainButtons.SetActive(true);
      BackButton.onClick.RemoveListener(OnBackClick);
      ApplyButton.onClick.RemoveListener(OnApplyClick);
      DefaultsButton.onClick.RemoveListener(OnDefaultsClick);
      
      DisableSettingsView();
    }

    private void EnableSettingsView()
    {
      foreach (var view in gameObject.GetComponentsInChildren<Settings.ISettingsView>())
      {
        view.Enable();
      }
    }

    private void DisableSettingsView()
    {
      // Includes inactive children, while EnableSettingsView reaches only active ones, so views
      // hidden since enabling are still disabled.
      foreach (var view in gameObject.GetComponentsInChildren<Settings.ISettingsView>(true))
      {
        view.Disable();
      }
    }

    private void OnDefaultsClick()
    {
      _settings.ResetToDefaults();
    }

    private void OnBackClick()
    {
      _settings.Update();
      CreateProfileMenu.gameObject.SetActive(true);
      // Deactivating this object fires OnDisable, which shows the main buttons again and removes
      // the listeners.
      this.DeactivateGameObject();
    }

    private void OnApplyClick()
    {
      _settings.Apply();
      _stateMachine.Enter<IntroState>();
    }
  }
}
