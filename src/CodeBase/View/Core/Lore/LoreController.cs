/*
 * Full panel for an item's lore. Show fills in the name, description, icon and a background chosen
 * by rarity, then activates the panel. The close button, Escape or L deactivates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Core.Lore
{
  public class LoreController : MonoBehaviour
  {
    public Button CloseButton;
    public TMPro.TextMeshProUGUI Name;
    public TMPro.TextMeshProUGUI Description;
    public Image Icon;
    public Image Background;
    public RectTransform Content;
    public List<RarityWithSprite> RarityWithSprites;

    public void Awake() =>
      CloseButton.onClick.AddListener(Close);

    private void Update()
    {
      // Update runs only while the panel is active, so these keys close an open panel. L is also
      // the key TooltipsHints uses to open it.
      if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.L))
        Close();
    }

    private void OnDestroy() =>
      CloseButton.onClick.RemoveListener(Close);

    public void Show(Item item)
    {
      // Uses the sprite listed for the item's rarity, or else the Common entry's sprite. First
      // throws when neither is listed.
      Background.sprite = RarityWithSprites.FirstOrDefault(x => x.ItemRarity == item.ItemRarity)?.Sprite ?? RarityWithSprites.First(x => x.ItemRarity == ItemRarity.Common).Sprite;
      // Setting y back to 0 returns the scrolled content to its starting place on each open.
      Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, 0);
      Icon.sprite = item.Graphics.InventoryImage;
      Name.text = item.Name;
      Description.text = item.Description;
      gameObject.SetActive(true);
    }

    private void Close() =>
      gameObject.SetActive(false);

    [Serializable]
    public class RarityWithSprite
    {
      public ItemRarity ItemRarity;
      public Sprite Sprite;
    }
  }
}
