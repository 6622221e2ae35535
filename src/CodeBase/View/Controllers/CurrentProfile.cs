/*
 * Shows the current profile name after a localized label, and passes clicks on the select button
 * to a callback given through Set. Set stores the name and callback and redraws the text. A
 * language change also redraws it, so the label follows the active language.
 */
using Assets.CodeBase.StaticData.Dialogs;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Controllers
{
  public class CurrentProfile : MonoBehaviour
  {
    private const string ProfileTerm = "MainMenu/profile";

    public Button SelectProfile;
    public TextMeshProUGUI ProfileName;
    private string _profileName = "";
    private System.Action _onSelectClicked;

    private void Awake()
    {
      LocalizationManager.OnLocalizeEvent += ChangedLanguage;
      SelectProfile.onClick.AddListener(OnSelectProfileClicked);
    }
    
    private void OnDestroy()
    {
      // Unsubscribing from the static localization event keeps it from calling into a destroyed
      // component.
      LocalizationManager.OnLocalizeEvent -= ChangedLanguage;
      SelectProfile.onClick.RemoveListener(OnSelectProfileClicked);
    }

    public void Set(string profileName, System.Action onSelectClicked)
    {
      _profileName = profileName;
      _onSelectClicked = onSelectClicked;
      SetProfileName();
    }

    private void OnSelectProfileClicked() => _onSelectClicked?.Invoke();

    private void ChangedLanguage() => SetProfileName();

    private void SetProfileName() => ProfileName.text = $"{ProfileTerm.LocalizeOrWarnAndUseTerm()} <#ECD400>" + SubstringName() + "</color>";

    /// <summary>
    /// Names of up to 10 characters are kept whole. Longer ones keep their first 7 characters plus
    /// "...", so "Adventurer01" becomes "Adventu...".
    /// </summary>
    private string SubstringName()
    {
      if (_profileName.Length <= 10) return _profileName;
      return _profileName.Substring(0, 7) + "...";
    }
  }
}
