/*
 * Shows one quest line. Main goals get one colour and a button, and other goals get another colour
 * and a dot. UpdateGoal changes only the text and keeps the colour and layout set by SetGoal.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Controllers.Quests
{
  public class Goal : MonoBehaviour
  {
    public TextMeshProUGUI GoalText;
    public GameObject DotGameObject;
    public Image Dot;
    public GameObject ButtonGameObject;
    public Button Button;
    public TextMeshProUGUI ButtonText;
    public bool Main { get; private set; }

    public void SetGoal(string text, bool main)
    {
      Color32 color = GetColor(main);
      Main = main;
      GoalText.text = text;
      GoalText.color = color;
      Dot.color = color;
      DotGameObject.SetActive(!main);
      ButtonGameObject.SetActive(main);
    }

    private static Color32 GetColor(bool main) =>
      main ? new Color32(255, 235, 4, 255) : new Color32(255, 168, 0, 255);

    public void UpdateGoal(string text) => GoalText.text = text;
  }
}
