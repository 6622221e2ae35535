/*
 * Plays a success or failure display for an item icon, returning a promise.
 */
using RSG;
using UnityEngine;

namespace View.Controllers.ItemResolve
{
  public interface IItemResolveDisplay
  {
    IPromise PlaySuccess(Sprite icon);
    IPromise PlayFailed(Sprite icon);
  }
}
