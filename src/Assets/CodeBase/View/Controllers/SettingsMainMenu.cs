/*
 * Settings screen opened from the main menu: it hides the main buttons while shown, shows one
 * category panel at a time, and offers a language picker. Back and Escape call Update on the
 * settings and close, Apply calls Apply and closes, and Defaults resets the values. Disabling also
 * calls Update and restores the main buttons, so both happen however the screen closes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Settings;
using CodeBase.Settings;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.Controllers
{
  public class SettingsMainMenu : MonoBehaviour
  {
    public GameObject MainButtons;
    public Button BackButton;
    public Button ApplyButton;
    public Button DefaultsButton;
    public Button SelectLanguageButton;
    public TextMeshProUGUI SelectedLanguage;
    public List<SettingsWithButtons> SettingsWithButtons;
    public List<GameObject> NormalStateObjects;
    public LanguageSelectionView LanguageSelectionView;
    /// <summary>
    /// Button colors for the selected category tab and for the others.
    /// </summary>
    public ColorBlock Active;
    public ColorBlock NoActive;
    
    private ISettings _settings;
    private DiContainer _container;

    [Inject]
    private void Construct (ISettings settings, DiContainer container)
    {
      _settings = settings;
      _container = container;
    }

    private void OnEnable()
    {
      MainButtons.SetActive(false);
      
      BackButton.onClick.AddListener(OnBackClick);
      ApplyButton.onClick.AddListener(OnApplyClick);
      DefaultsButton.onClick.AddListener(OnDefaultsClick);
      SelectLanguageButton.onClick.AddListener(OnSelectLanguageClicked);
      
      foreach (SettingsWithButtons settingsWithButton in SettingsWithButtons) 
        settingsWithButton.Button.onClick.AddListener(() => OnSelectCategory(settingsWithButton));

      EnableSettingsView();
      
      // Opens the first category; this needs at least one entry, because OnSelectCategory reads
      // the fields of the entry it is given.
      OnSelectCategory(SettingsWithButtons.FirstOrDefault());
      
      RefreshSelectedLanguage();
    }

    private void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape)) 
      {
        // While the language picker is open it handles Escape itself, so one press closes only the
        // picker.
        if(LanguageSelectionView.gameObject.activeSelf)
          return;
        
        OnBackClick();
      }
    }

    private void OnDisable()
    {
      MainButtons.SetActive(true);

      _settings.Update();
      BackButton.onClick.RemoveListener(OnBackClick);
      ApplyButton.onClick.RemoveListener(OnApplyClick);
      DefaultsButton.onClick.RemoveListener(OnDefaultsClick);
      SelectLanguageButton.onClick.RemoveListener(OnSelectLanguageClicked);

      foreach (SettingsWithButtons settingsWithButton in SettingsWithButtons) 
        settingsWithButton.Button.onClick.RemoveListener(() => OnSelectCategory(settingsWithButton));
      
      DisableSettingsView();
    }
    
    private void EnableSettingsView()
    {
      // Finds views under inactive objects too, so hidden category panels are included.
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
      // The reset may change the language, so the label is read again.
      RefreshSelectedLanguage();
    }

    private void OnBackClick()
    {
      _settings.Update();
      this.DeactivateGameObject();
    }

    private void OnApplyClick()
    {
      _settings.Apply();
      this.DeactivateGameObject();
    }
    
    private void OnSelectLanguageClicked()
    {
      // Hides the normal content while the picker is open; OnLanguageSelectionClosed shows it
      // again.
      foreach (GameObject normalObject in NormalStateObjects)
        normalObject.SetActive(false);

      // Set runs before activation because the picker's OnEnable uses the container passed here.
      LanguageSelectionView.Set(OnLanguageSelectionClosed, _settings, _container);
      LanguageSelectionView.gameObject.SetActive(true);
    }
    
    private void OnSelectCategory(SettingsWithButtons settingsWithButtons)
    {
      // Deactivates every panel and dims every button, then activates and highlights the chosen
      // one, so exactly one panel is visible.
      foreach (SettingsWithButtons button in SettingsWithButtons)
      {
        button.Settings.SetActive(false);
        button.Button.colors = NoActive;
      }

      settingsWithButtons.Settings.SetActive(true);
      settingsWithButtons.Button.colors = Active;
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
