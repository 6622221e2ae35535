/*
 * Shows an item's durability as a slider value, with Broken and Golden overlays and images tinted
 * by rarity. MakeBroken and MakeGolden hide the slider and show only their own overlay. SetRarity
 * hides both overlays and recolors the images without showing the slider again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.ItemContainers
{
    public class DurabilityBar : MonoBehaviour
    {
        public Slider Bar;
        public GameObject Broken;
        public GameObject Golden;
        public List<Image> ImagesToColor;
        public List<DurabilityColorByRarity> Colors;

        public float Value
        {
            get => Bar.value;
            set => Bar.value = value;
        }

        public void SetRarity(Mechanics.ItemRarity rarity)
        {
            if (Broken != null)
                Broken.SetActive(false);
            if (Golden != null)
                Golden.SetActive(false);

            // The enum's zero value is replaced with None before the color lookup.
            if (rarity == default)
                rarity = Mechanics.ItemRarity.None;

            // First throws when Colors has no entry for the rarity, so every rarity passed in
            // needs an entry. A null Colors skips tinting.
            if (Colors?.First(x => x.Rarity == rarity) is DurabilityColorByRarity colorByRarity)
            {
                foreach (Image i in ImagesToColor)
                    i.color = colorByRarity.Color;
            }
        }

        public void MakeBroken()
        {
            if (Bar != null)
                Bar.gameObject.SetActive(false);
            if (Golden != null)
                Golden.SetActive(false);
            if (Broken != null)
                Broken.SetActive(true);
        }

        public void MakeGolden()
        {
            if (Broken != null)
                Broken.SetActive(false);
            if (Bar != null)
                Bar.gameObject.SetActive(false);
            if (Golden != null)
                Golden.SetActive(true);
        }
    }

    /// <summary>
    /// An inspector-editable pair of rarity and tint, used by SetRarity.
    /// </summary>
    [System.Serializable]
    public class DurabilityColorByRarity
    {
        public Mechanics.ItemRarity Rarity;
        public Color Color;
    }
}
