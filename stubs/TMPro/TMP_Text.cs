// Stand-in for TextMesh Pro's text components: keep the text and its settings, draw nothing.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum FontWeight
    {
        Thin = 100,
        ExtraLight = 200,
        Light = 300,
        Regular = 400,
        Medium = 500,
        SemiBold = 600,
        Bold = 700,
        Heavy = 800,
        Black = 900
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected Material m_sharedMaterial;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected float m_lineSpacing;
        [SerializeField] protected float m_characterSpacing;
        [SerializeField] protected bool m_enableAutoSizing;
        [SerializeField] protected FontWeight m_fontWeight = FontWeight.Regular;
        [SerializeField] protected Color32 m_outlineColor = new Color32(0, 0, 0, 255);

        public virtual string text
        {
            get => m_text;
            set => m_text = value;
        }

        public TMP_FontAsset font
        {
            get => m_fontAsset;
            set => m_fontAsset = value;
        }

        public virtual Material fontSharedMaterial
        {
            get => m_sharedMaterial;
            set => m_sharedMaterial = value;
        }

        public float fontSize
        {
            get => m_fontSize;
            set => m_fontSize = value;
        }

        public float lineSpacing
        {
            get => m_lineSpacing;
            set => m_lineSpacing = value;
        }

        public float characterSpacing
        {
            get => m_characterSpacing;
            set => m_characterSpacing = value;
        }

        public bool enableAutoSizing
        {
            get => m_enableAutoSizing;
            set => m_enableAutoSizing = value;
        }

        public FontWeight fontWeight
        {
            get => m_fontWeight;
            set => m_fontWeight = value;
        }

        public Color32 outlineColor
        {
            // TMP also writes the outline colour into the font material; here it only stays in the
            // field, so fontSharedMaterial is unchanged.
            get => m_outlineColor;
            set => m_outlineColor = value;
        }

        public float alpha
        {
            get => color.a;
            set
            {
                Color current = color;
                current.a = value;
                color = current;
            }
        }

        // No glyphs are laid out: the bounds are estimated as half a font size per character
        // of the longest line and one font size per line, centred on the pivot.
        public Bounds textBounds
        {
            get
            {
                if (string.IsNullOrEmpty(m_text))
                    return new Bounds(Vector3.zero, Vector3.zero);
                string[] lines = m_text.Split('\n');
                int longest = 0;
                foreach (string line in lines)
                    longest = Math.Max(longest, line.Length);
                // For "ab\ncde" at size 36 the longest line has 3 characters, so the width is 3 ×
                // 36 × 0.5 = 54 and the height 2 × 36 = 72.
                return new Bounds(Vector3.zero, new Vector3(longest * m_fontSize * 0.5f, lines.Length * m_fontSize, 0f));
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_FontAsset : ScriptableObject
    {
    }

    // Per-character layout data; no layout is done here.
    public struct TMP_CharacterInfo
    {
        public Color32 color;
    }
}
