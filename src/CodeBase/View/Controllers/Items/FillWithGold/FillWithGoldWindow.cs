/*
 * Window where the player places the selected item to pour gold into it for a price. A click on
 * PlaceForGolden passes the current selection to Set; an eligible item is held here, taken out of
 * the global selection, and shown with its price and an Upgrade button usable only with enough
 * gold. Upgrade starts the lock animation, and its Finished event calls MadeGolden, which applies
 * the service and resets. Default runs on enable, disable and after an upgrade, and hands any held
 * item back to the selection.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Core.Selection;
using CodeBase.Gameplay.Mechanics.GoldenPouring;
using Sound;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using View.Controllers.Items;
using View.SceneText;
using Zenject;

namespace CodeBase.View.Controllers.Items.FillWithGold
{
  public class FillWithGoldWindow : MonoBehaviour
  {
    public PlaceForGolden PlaceForGolden;
    public GameObject BlockTouch;
    public LockAnimate LockAnimate;
    public global::View.SceneText.SceneText Warning;
    public Image Icon;
    public GameObject Price;
    public TextMeshProUGUI PriceText;
    public Color UpgradeTextColor;
    public Color UnUpgradeTextColor;
    public TextMeshProUGUI UpgradeText;
    public Button Upgrade;
    public Button Close;
    
    public event Action OnClosed;

    private ItemPouringGoldService _itemPouringGoldService;
    private Inventory _inventory;
    private Selected _selected;
    private Item _item;
    private ISoundService _soundService;

    [Inject]
    public void Construct(ItemPouringGoldService itemPouringGoldService, Inventory inventory, Selected selected, ISoundService soundService)
    {
      _itemPouringGoldService = itemPouringGoldService;
      _inventory = inventory;
      _selected = selected;
      _soundService = soundService;
    }

    public void Awake()
    {
      Upgrade.onClick.AddListener(UpgradeItem);
      Close.onClick.AddListener(OnClose);
      
      // Selected.Changed is static, so the handler is removed in OnDestroy to stop events reaching
      // a destroyed window.
      Selected.Changed += ClearWarning;
      PlaceForGolden.OnSetItem = Set;
    }

    private void OnEnable() => 
      Default();

    private void OnDisable() => 
      Default();

    private void OnDestroy()
    {
      Upgrade.onClick.RemoveListener(UpgradeItem);
      Close.onClick.RemoveListener(OnClose);

      PlaceForGolden.OnSetItem = null;
      Selected.Changed -= ClearWarning;
    }

    private void OnClose() => 
      OnClosed?.Invoke();

    private void ClearWarning()
    {
      // While an item is held its price stays visible; the clear only applies when the slot is
      // empty.
      if (_item != null)
        return;

      Warning.gameObject.SetActive(false);
      PriceText.text = "";
      Price.SetActive(false);
    }

    private void Set(Item item)
    {
      // A click with nothing selected empties the slot if it holds an item.
      if (item == null)
      {
        if (_item != null)
          Default();
        return;
      }

      // This branch runs when CantBeGolden returns false, i.e. for rings, consumables, stackable
      // misc items, or items without a non-durable, non-golden Ascension with positive max
      // durability.
      if (!CantBeGolden(item))
      {
        Warning.gameObject.SetActive(true);
        Warning.Show(TextLocalize("Impossible"), new Color(0.937245f, 0.803921f, 0.647058f), 1.5f, 3f)
          .Done(_ => Warning.gameObject.SetActive(false));
      }
      else
      {
        int price = _itemPouringGoldService.Price(item);
        
        PriceText.text = price.ToString();
        Price.SetActive(true);

        // Too little gold still holds the item; price 50 with 30 gold shows a warning naming 20
        // and leaves Upgrade disabled.
        if (_inventory.Gold < price)
        {
          Warning.gameObject.SetActive(true);
          Warning.Show(string.Format(TextLocalize("NotEnoughGold"), price - _inventory.Gold), new Color(0.937245f, 0.803921f, 0.647058f), 1.5f, 3f).Done(_ => Warning.gameObject.SetActive(false));
        }

        _selected.HideSelected();
        Icon.sprite = item.Graphics.InventoryImage;
        BlockTouch.SetActive(true);
        _item = item;

        // Clearing the global selection keeps the held item from also acting as selected
        // elsewhere; Default gives it back.
        Selected.Item = null;

        Upgrade.interactable = _inventory.Gold >= price;
        UpgradeText.color = _inventory.Gold >= price
          ? UpgradeTextColor
          : UnUpgradeTextColor;
      }
    }

    private void UpgradeItem()
    {
      // Subscribed per upgrade and removed in MadeGolden, so the golden conversion runs only after
      // this lock animation finishes.
      LockAnimate.Finished += MadeGolden;
      Price.SetActive(false);
      _soundService.SoundUI.Play(GeneralSoundClip.FillingGold);
      LockAnimate.Lock();
    }

    private void MadeGolden()
    {
      // The item may already have been released by Default, for example after the window was
      // disabled, so nothing is converted then.
      if (_item != null)
        _itemPouringGoldService.MakeGolden(_item);
      
      LockAnimate.Finished -= MadeGolden;
      Default();
    }

    private static bool CantBeGolden(Item item) => 
      !item.IsRing() && !item.IsConsumable() && !item.IsStackableMisc()
      && item.Ascension != null && !item.Ascension.Durable && !item.Ascension.Golden && item.Ascension.MaxDurability > 0;

    private void Default()
    {
      BlockTouch.SetActive(false);
      Upgrade.interactable = false;
      UpgradeText.color = UnUpgradeTextColor;
      LockAnimate.Unlock();

      // The held item returns to the selection before the selection is shown again.
      if (_item != null)
      {
        Selected.Item = _item;
        _item = null;
      }
      _selected.ShowSelected();
      
      Icon.sprite = null;
      PriceText.text = "";
      Price.SetActive(false);
    }

    private static string TextLocalize(string term) => 
      ScenarioExtensions.LocalizeOrWarnAndUseTerm($"Menues/FillingGold/{term}");
  }
}
