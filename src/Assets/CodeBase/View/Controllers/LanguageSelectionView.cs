/*
 * Builds the language list each time it is enabled and destroys the rows on disable, so the list
 * follows the current localization sources. Set must be called before activation, because OnEnable
 * uses the container it stores. Choosing a language or pressing Escape runs the close callback and
 * deactivates the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Settings;
using I2.Loc;
using TMPro;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers
{
  public class LanguageSelectionView : MonoBehaviour
  {
    public LanguageSelectionItem LanguageSelectionItemTemplate;
    public GameObject LanguagesRoot;
    public LocalizedString FontTerm;

    private Action _onClose;
    private ISettings _settings;
    private DiContainer _container;

    
    public void Set(Action onClose, ISettings settings, DiContainer container)
    {
      _onClose = onClose;
      _settings = settings;
      _container = container;
    }

    private void OnEnable()
    {
      string currentLanguage = LocalizationManager.CurrentLanguage;
      
      // Loads sources only if none are registered yet, so the language and term lookups below have
      // data.
      if (LocalizationManager.Sources.Count == 0)
        LocalizationManager.UpdateSources();
      
      Dictionary<string, string> fontDict = GetFontByTerm();
     
      foreach (string language in LocalizationManager.GetAllLanguages())
      {
        // Each listed language needs a key in the font map, otherwise the indexer throws.
        TMP_FontAsset font = LocalizationManager.FindAsset(fontDict[language]) as TMP_FontAsset;

        LanguageSelectionItem item =
          _container.InstantiatePrefabForComponent<LanguageSelectionItem>(LanguageSelectionItemTemplate,
            LanguagesRoot.transform);
        item.Set(language, language == currentLanguage, font);

        item.OnClick += OnLanguageClicked;
      }
    }

    private void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
      {
        _onClose?.Invoke();
        this.DeactivateGameObject();
      }
    }

    /// <summary>
    /// Pairs languages with the font term's per-language values by position, so the n-th language
    /// gets the n-th value; Zip stops at the shorter list.
    /// </summary>
    private Dictionary<string, string> GetFontByTerm() =>
      LocalizationManager.GetAllLanguages(false)
        .Zip(LocalizationManager.GetTermData(FontTerm.mTerm).Languages, (k, v) => new { k, v })
        .ToDictionary(x => x.k, x => x.v);

    private void OnDisable() =>
      LanguagesRoot.Clear();

    private void OnLanguageClicked(string language)
    {
      _settings.Language.Current = language;
      _onClose?.Invoke();
      this.DeactivateGameObject();
    }
  }
}
