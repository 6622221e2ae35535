/*
 * Runs a first-launch language choice. Unless saved progress exists and the choice is already
 * recorded in PlayerPrefs, it hides the main menu buttons and opens the language view. When that
 * view reports it has closed, the buttons come back, the choice flag is saved and the settings are
 * applied.
 */
using Assets.CodeBase.View.Controllers;
using CodeBase.Settings;
using Data.Services;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Controllers
{
  public class StartLanguageSelection : MonoBehaviour
  {
    private const string StartLanguageSelected = "StartLanguageSelected";

    public LanguageSelectionView LanguageSelectionView;
    public GameObject MainButtons;
    
    private ISettings _settings;
    private DiContainer _container;
    private ReadWriteProgressService _readWriteProgressService;

    [Inject]
    private void Construct(ISettings settings, DiContainer container, ReadWriteProgressService readWriteProgressService)
    {
      _settings = settings;
      _container = container;
      _readWriteProgressService = readWriteProgressService;
    }

    private void Start()
    {
      // Skipping needs both conditions. A recorded flag without progress, or progress without the
      // flag, shows the selection again.
      if (_readWriteProgressService.HasAnyProgress() == true && PlayerPrefs.HasKey(StartLanguageSelected))
      {
        gameObject.SetActive(false);
        return;
      }
      
      // Every PlayerPrefs key is erased here, including this flag, before the new choice is made.
      PlayerPrefs.DeleteAll();
      
      MainButtons.SetActive(false);
      LanguageSelectionView.Set(OnLanguageSelectionClosed, _settings, _container);
      LanguageSelectionView.gameObject.SetActive(true);
    }

    private void OnLanguageSelectionClosed()
    {
      MainButtons.SetActive(true);
      PlayerPrefs.SetInt(StartLanguageSelected, 1);
      // Saving right away writes the flag to disk rather than leaving it pending.
      PlayerPrefs.Save();
      gameObject.SetActive(false);
      _settings.Apply();
    }
  }
}
