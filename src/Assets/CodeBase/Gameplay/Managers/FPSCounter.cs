/*
 * Shows frame time and frames per second in the top-right corner, colored green at 50 fps or more,
 * yellow from 30 and red below.
 */
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Managers {
  public class FPSCounter : MonoBehaviour {
    private float deltaTime;
    
    /// <summary>
    /// Each frame moves the average 10% toward the latest unscaled delta, so the readout is
    /// smoothed and ignores time scale.
    /// </summary>
    private void Update() => deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    
    private void OnGUI() {
      int w = Screen.width;
      int h = Screen.height;
      float ms = deltaTime * 1000.0f;
      float fps = 1.0f / deltaTime;
      string text = $"{ms:0.0} ms ({fps:0.} fps)";
      GUIStyle style = new GUIStyle();
      Rect rect = new Rect(0, 0, w, h * 2 / 100);
      style.alignment = TextAnchor.UpperRight;
      style.fontSize = h * 2 / 100;
      style.normal.textColor = GetTextColor((int) fps);
      GUI.Label(rect, text, style);
    }

    private Color GetTextColor(int fps) {
      if (fps >= 50) {
        return Color.green;
      } else if (fps >= 30) {
        return Color.yellow;
      } else {
        return Color.red;
      }
    }
  }
}
