/*
 * While enabled, shows a price for the currently selected item, recomputed on every selection
 * change, and sells that item through the trade dialog when this area is clicked. SetDependencies
 * must supply the trader data before the first selection change or click.
 */
using View.Controllers.Items.Trade;
using Data.Trade;
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.CodeBase.View.Core.Selection;
using TMPro;

namespace CodeBase.View.Controllers.Items.Trade {
  public class TradePlace : MonoBehaviour, IPointerClickHandler {
    public TradeDialog TradeDialog;
    public TextMeshProUGUI Price;
    public GameObject PricePlace;

    private TraderData _traderData;

    public void SetDependencies(TraderData traderData) => _traderData = traderData;

    public void OnEnable() => Selected.Changed += UpdateTradePlace;

    private void OnDisable() {
      Selected.Changed -= UpdateTradePlace;
      // Hiding here means no old price shows after re-enabling until the next selection change.
      PricePlace.SetActive(false);
    }

    private void UpdateTradePlace() {
      // The price is written on every selection change while an item is selected.
      if (Selected.Item != null) {
        PricePlace.SetActive(true);
        // The division is cast to int, which truncates: an item price of 100 at a buy rate of 1.5
        // shows 66.
        Price.text = ((int) (Selected.Item.Price / _traderData.BuyInterestRate)).ToString();
      } else if (PricePlace.activeSelf && Selected.Item == null)
        PricePlace.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData) {
      if (Selected.Item != null)
        TradeDialog.Sell(Selected.Item, _traderData.SellPrice(Selected.Item.Price), false);
    }
  }
}
