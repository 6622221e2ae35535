/*
 * Keeps a background panel sized to its text. Every LateUpdate it sets the panel to the text
 * bounds plus Paddings and nudges it vertically toward its anchor side.
 */
using UnityEngine;
using TMPro;
using static Assets.CodeBase.Common.Extensions.Extensions;

namespace View.SceneText
{
    public class SceneTextUnderlay : MonoBehaviour
    {
        public TextMeshProUGUI UIText;
        public Vector2 Paddings = new Vector2(10, 10);

        private RectTransform _rectTransform;

        private void Awake() => 
            _rectTransform = GetComponent<RectTransform>();

        private void LateUpdate()
        {
            var centerAnchor = Mathf.Lerp(
                _rectTransform.anchorMin.y, 
                _rectTransform.anchorMax.y,
                0.5f);
            // E.g. anchors at the top (y = 1) with a padding of 10 give +5; centred anchors give
            // 0.
            _rectTransform.anchoredPosition =  new Vector2(0, (centerAnchor - 0.5f) * Paddings.y);
            _rectTransform.sizeDelta = UIText.textBounds.size.XY() + Paddings;
        }
    }
}
