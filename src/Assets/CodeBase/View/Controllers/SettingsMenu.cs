/*
 * In-game counterpart of the main menu settings screen, driven by the gameplay state machine
 * instead of deactivating itself. Back calls Update on the settings and enters the pause menu
 * state. Apply calls Apply and then takes the same path, so Update also runs after Apply. It has
 * no Escape handling of its own, and on disable it calls Update again before unwiring its buttons
 * and settings views.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers.Settings;
using CodeBase.Settings;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.Controllers
{
  public class SettingsMenu : MonoBehaviour
  {
    public Button BackButton;
    public Button ApplyButton;
    public Button DefaultsButton;
    public Button SelectLanguageButton;
    public TextMeshProUGUI SelectedLanguage;
    public List<GameObject> NormalStateObjects;
    public LanguageSelectionView LanguageSelectionView;
    public List<SettingsWithButtons> SettingsWithButtons;
    public ColorBlock Active;
    public ColorBlock NoActive;

    private GameplayStateMachine _stateMachine;
    private ISettings _settings;
    private DiContainer _container;

    [Inject]
    private void Construct(GameplayStateMachine stateMachine, ISettings settings, DiContainer container)
    {
      _settings = settings;
      _stateMachine = stateMachine;
      _container = container;
    }

    private void OnEnable()
    {
      BackButton.onClick.AddListener(OnBackClick);
      ApplyButton.onClick.AddListener(OnApplyClick);
      DefaultsButton.onClick.AddListener(OnDefaultsClick);
      SelectLanguageButton.onClick.AddListener(OnSelectLanguageClicked);

      foreach (SettingsWithButtons settingsWithButton in SettingsWithButtons) 
        settingsWithButton.Button.onClick.AddListener(() => OnSelectCategory(settingsWithButton));
      
      // Looks up views under inactive panels too, so views in hidden categories are enabled.
      EnableSettingsView();

      // Needs at least one category entry; the first one opens by default.
      OnSelectCategory(SettingsWithButtons.FirstOrDefault());
      RefreshSelectedLanguage();
    }

    private void OnDisable()
    {
      _settings.Update();

      BackButton.onClick.RemoveListener(OnBackClick);
      ApplyButton.onClick.RemoveListener(OnApplyClick);
      DefaultsButton.onClick.RemoveListener(OnDefaultsClick);
      SelectLanguageButton.onClick.RemoveListener(OnSelectLanguageClicked);
      
      foreach (SettingsWithButtons settingsWithButton in SettingsWithButtons) 
        settingsWithButton.Button.onClick.RemoveListener(() => OnSelectCategory(settingsWithButton));

      DisableSettingsView();
    }

    private void OnSelectCategory(SettingsWithButtons settingsWithButtons)
    {
      // Resets every tab first, so only the chosen panel stays visible and highlighted.
      foreach (SettingsWithButtons button in SettingsWithButtons)
      {
        button.Settings.SetActive(false);
        button.Button.colors = NoActive;
      }

      settingsWithButtons.Settings.SetActive(true);
      settingsWithButtons.Button.colors = Active;
    }

    private void EnableSettingsView()
    {
      ISettingsView[] settingsViews = gameObject.GetComponentsInChildren<ISettingsView>(true);

      foreach (ISettingsView settingsView in settingsViews)
        settingsView.Enable();
    }

    private void DisableSettingsView()
    {
      ISettingsView[] settingsViews = gameObject.GetComponentsInChildren<ISettingsView>(true);

      foreach (ISettingsView settingsView in settingsViews)
        settingsView.Disable();
    }

    private void OnDefaultsClick()
    {
      _settings.ResetToDefaults();
      // Refreshes the label because resetting may change the current language.
      RefreshSelectedLanguage();
    }

    private void OnApplyClick()
    {
      _settings.Apply();
      // Applies, then reuses the Back path, which leaves for the pause menu state.
      OnBackClick();
    }

    private void OnBackClick()
    {
      _settings.Update();
      
      _stateMachine.Enter<global::Infrastructure.States.GameplayStates.PauseMenuState>();
    }
    
    private void OnSelectLanguageClicked()
    {
      // Hides the normal content while the language picker is open; OnLanguageSelectionClosed
      // restores it and refreshes the label.
      foreach (GameObject normalObject in NormalStateObjects)
        normalObject.SetActive(false);

      // Set must come before activation, since the picker's OnEnable builds its rows with this
      // container.
      LanguageSelectionView.Set(OnLanguageSelectionClosed, _settings, _container);
      LanguageSelectionView.gameObject.SetActive(true);
    }
    
    private void OnLanguageSelectionClosed()
    {
      foreach (GameObject normalObject in NormalStateObjects)
        normalObject.SetActive(true);
      
      RefreshSelectedLanguage();
    }

    private void RefreshSelectedLanguage() => 
      SelectedLanguage.text = _settings.Language.Current;
  }
}
