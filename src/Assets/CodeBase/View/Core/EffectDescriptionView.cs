/*
 * Fills one effect description row from EffectMetadata. The two public entry points differ only in
 * whether a key hint is shown with a key label. Both then share Set, which copies the icons and
 * the colored description text. Each returns the view itself so calls can be chained.
 */
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Core
{
    public class EffectDescriptionView : MonoBehaviour
    {
        public GameObject KeyHint;
        public TextMeshProUGUI KeyHintText;
        public Image MouseHintIcon;
        public Image HintIcon;   
        public Image EffectIcon;
        public TextMeshProUGUI EffectText;
        public TextMeshProUGUI EffectName;
        public Image Background;

        /// <summary>
        /// Shows the key hint with the given key label, then fills the row.
        /// </summary>
        public EffectDescriptionView SetForSlot(EffectMetadata effectMetadata, string key)
        {
            KeyHint.SetActive(true);
            KeyHintText.text = key;
            Set(effectMetadata);

            return this;
        }

        public EffectDescriptionView SetForInventory(EffectMetadata effectMetadata)
        {
            // KeyHintText is not cleared here, so it keeps the label from any earlier slot use.
            KeyHint.SetActive(false);
            Set(effectMetadata);
            
            return this;
        }

        private void Set(EffectMetadata effectMetadata)
        {
            EffectIcon.sprite = effectMetadata.Icon;
            SetIcon(HintIcon, effectMetadata.HintIcon);
            SetIcon(MouseHintIcon, effectMetadata.MouseHintIcon);
            EffectText.color = effectMetadata.DescriptionColor;
            EffectText.text = effectMetadata.Description;
        }

        /// <summary>
        /// A null sprite hides the image's whole object, so a missing hint icon leaves no empty
        /// frame. The sprite is assigned in both branches, so a hidden image holds null.
        /// </summary>
        private void SetIcon(Image image, Sprite icon)
        {
            if (icon != null)
            {
                image.gameObject.SetActive(true);
                image.sprite = icon;
            }
            else
            {
                image.gameObject.SetActive(false);
                image.sprite = icon;
            }
        }
    }
}
