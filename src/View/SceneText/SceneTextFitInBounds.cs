/*
 * Keeps the scene text inside its parent rect, inset by Padding, by shifting this object's local
 * position. The check runs when the typewriter starts and whenever the RectChangedConductor on the
 * text object reports a resize. The text rect's corners are mapped into the container's local
 * space and compared with the container edges on each axis. Awake expects the SceneText's Player
 * to carry a RectChangedConductor.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using View.Components;

namespace View.SceneText {
  [RequireComponent(typeof(SceneText))]
  public class SceneTextFitInBounds : MonoBehaviour {
    public float Padding = 50;

    private SceneText _sceneText;
    private RectTransform _transform;
    private RectTransform _textTransform;
    private RectTransform _containerTransform;
    private RectChangedConductor _rectChangedConductor;

    private void Awake() {
      _sceneText = GetComponent<SceneText>();
      _transform = transform as RectTransform;
      _textTransform = _sceneText.Player.GetComponent<RectTransform>();
      _containerTransform = _sceneText.transform.parent as RectTransform;
      _rectChangedConductor = _textTransform.GetComponent<RectChangedConductor>();
      _sceneText.Player.onTypewriterStart.AddListener(OnTypeWriterStart);
      _rectChangedConductor.Changed.AddListener(OnTextResized);
    }

    /// <summary>
    /// Both listeners are removed so the player and the conductor keep no callbacks into a
    /// destroyed component.
    /// </summary>
    private void OnDestroy() {
      _sceneText.Player.onTypewriterStart.RemoveListener(OnTypeWriterStart);
      _rectChangedConductor.Changed.RemoveListener(OnTextResized);
    }

    private void FitInBoundaries() {
      // Going through world space accounts for any pivot, scale or nesting difference between the
      // text and the container.
      Vector3 ToDifferentLocal(Vector2 position, RectTransform from, RectTransform to) {
        Vector3 worldPosition = from.TransformPoint(position);
        return to.InverseTransformPoint(worldPosition);
      }

      Rect rect = _textTransform.rect;
      Vector3 min = ToDifferentLocal(rect.min, _textTransform, _containerTransform);
      Vector3 max = ToDifferentLocal(rect.max, _textTransform, _containerTransform);
      Rect containerRect = _containerTransform.rect;
      // On each axis the low edge is checked first, so text wider than the padded container is
      // aligned to the left or bottom edge only. Example: xMin -500 and Padding 50 give a limit of
      // -450, so min.x = -480 shifts the object by 30.
      if (min.x < containerRect.xMin + Padding) {
        _transform.AddLocalX(containerRect.xMin + Padding - min.x);
      } else if (max.x > containerRect.xMax - Padding) {
        _transform.AddLocalX(containerRect.xMax - Padding - max.x);
      }

      if (min.y < containerRect.yMin + Padding) {
        _transform.AddLocalY(containerRect.yMin + Padding - min.y);
      } else if (max.y > containerRect.yMax - Padding) {
        _transform.AddLocalY(containerRect.yMax - Padding - max.y);
      }
    }

    private void OnTextResized(RectTransform textRect) {
      FitInBoundaries();
    }

    private void OnTypeWriterStart() {
      FitInBoundaries();
    }
  }
}
