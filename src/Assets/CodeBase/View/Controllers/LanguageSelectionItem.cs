/*
 * One clickable row in the language list: it shows a language name, can swap its font, and reports
 * its displayed text when clicked.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Controllers
{
  public class LanguageSelectionItem : MonoBehaviour
  {
    public Button Button;
    public TextMeshProUGUI Name;

    public event Action<string> OnClick;

    public void Set(string itemName, bool isSelected, TMP_FontAsset font)
    {
      Name.text = itemName;

      // A null or destroyed font asset tests false, so the row keeps its current font.
      Name.font = font ? font : Name.font;
      
      if (isSelected)
        Button.Select();
    }

    private void OnEnable() =>
      Button.onClick.AddListener(OnButtonClicked);

    private void OnDisable() =>
      Button.onClick.RemoveListener(OnButtonClicked);

    private void OnButtonClicked() =>
      OnClick?.Invoke(Name.text);
  }
}
