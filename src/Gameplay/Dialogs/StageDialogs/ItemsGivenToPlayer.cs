/*
 * Item prototype ids handed to the player, plus a quick-bar flag.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
namespace Gameplay.Dialogs.StageDialogs
{
  public class ItemsGivenToPlayer
  {
    public bool ToQuickBar;
    public List<ItemPrototypeId> Items;
  }
}
