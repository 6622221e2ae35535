/*
 * Fills the ascension part of an item tooltip. SetAscension shows the level as a whole number and
 * tints the listed images with the color set for the item's rarity. SetDurability hides the gold
 * marker and shows two sliders at the current durability fraction, and OnGold shows the marker
 * again afterwards.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.ItemContainers;
using Mechanics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Core
{
    public class AscensionTooltipView : MonoBehaviour
    {
        public Slider Left;
        public Slider Right;
        public TextMeshProUGUI Ascension;
        public GameObject Gold;

        public List<Image> ImagesToColor;
        
        public List<DurabilityColorByRarity> Colors;

        public void SetAscension(float modelAscensionLevel, ItemRarity rarity)
        {
            // The cast truncates toward zero, so a level of 3.9 shows "3".
            Ascension.text = ((int)modelAscensionLevel).ToString();

            // MERCHANT_PASSIVE has no color entry of its own and uses the one for None.
            if (rarity == ItemRarity.MERCHANT_PASSIVE)
            {
                rarity = ItemRarity.None;
            }
            // The first entry with a matching rarity wins. If Colors is null or nothing matches,
            // the images keep their current color.
            var config = Colors?.Find(x => x.Rarity == rarity);

            if (config != null)
            {
                foreach (var image in ImagesToColor)
                {
                    image.color = config.Color;
                }
            }
        }

        public void SetDurability(float durability, float maxDurability, bool cantLooseDurability)
        {
            // Gold is hidden on every call, so OnGold has to come after SetDurability.
            Gold.SetActive(false);

            // A zero max would divide by zero, so the sliders are hidden instead.
            if (maxDurability <= 0 || cantLooseDurability)
            {
                Left.gameObject.SetActive(false);
                Right.gameObject.SetActive(false);
                return;
            }

            // For example, 30 of 120 sets both sliders to 0.25.
            var percentage = durability / maxDurability;
            Left.gameObject.SetActive(true);
            Right.gameObject.SetActive(true);
            Left.value = percentage;
            Right.value = percentage;
        }

        public void OnGold()
        {
            Gold.SetActive(true);
        }
    }
}
