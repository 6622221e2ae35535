/*
 * Carries an item and a Broken flag; the one-argument constructor leaves Broken false.
 */
namespace Assets.CodeBase.Gameplay.Mechanics.Events {
  public class ItemResolveArgs {
    public Items.Item Item;
    public bool Broken;

    public ItemResolveArgs(Items.Item item) => Item = item;
    public ItemResolveArgs(Items.Item item, bool broken) {
      Item = item;
      Broken = broken;
    }
  }
}
