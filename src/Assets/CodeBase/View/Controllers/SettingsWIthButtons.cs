/*
 * Serialized pairing of a category tab button with the panel it shows.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Controllers
{
  [Serializable]
  public class SettingsWithButtons
  {
    public Button Button;
    public GameObject Settings;
    public TextMeshProUGUI Text;
  }
}
