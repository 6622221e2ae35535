/*
 * Adds stack behaviour to items: a quantity capped by Max, merging two stacks with overflow,
 * splitting part of a stack off as a cloned item, and consuming one unit on use. An Infinite stack
 * is never reduced, and taking from it returns finite copies. All quantity changes go through
 * Item.Quantity, so emptied stacks are marked Invalid.
 */
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Mechanics;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
  public class StackableItem : Item
  {
    public int Max;
    public bool Infinite;
    public bool Consumable;

    public int TotalPrice => Price * Quantity;
    public bool IsFull => Quantity == Max;

    public StackableItem(int quantity = 1, int max = 99)
    {
      Quantity = quantity;
      Max = max;

      FixedStats = true;
      FixedRarity = true;
    }

    public void Add(int quantity)
    {
      Quantity += quantity;
    }

    public StackableItem Add(StackableItem other)
    {
      // An Infinite stack absorbs the merge without changing either quantity.
      if (Infinite)
        return null;

      // A full stack rejects the merge and hands the other stack back unchanged.
      if (Quantity == Max)
        return other;

      var total = Quantity + other.Quantity;
      // Overflow example: 90 here, 15 in other and Max 99 give a total of 105, so other keeps 6,
      // this becomes 99, and other is returned as the leftover.
      if (total > Max)
      {
        other.Quantity = total - Max;
        Quantity = Max;

        return other;
      }

      Quantity += other.Quantity;
      // The other stack is emptied and so marked Invalid; null means nothing is left over.
      other.Quantity = 0;

      return null;
    }

    public StackableItem Take(int amount)
    {
      if (amount == 0)
        return null;
        
      if (Infinite)
      {
        // An Infinite stack hands out a finite clone of the requested amount without reducing
        // itself.
        var stackableItem = (StackableItem) Clone();
        stackableItem.Infinite = false;
        stackableItem.Quantity = amount;
        return stackableItem;
      }
        
      Quantity -= amount;
      
      var stack = (StackableItem) Clone();
        
      stack.Quantity = amount;
      return stack;
    }

    /// <summary>
    /// Uses integer division: a stack of 5 gives 2 and keeps 3, and a stack of 1 takes 0 and
    /// returns null.
    /// </summary>
    public StackableItem TakeHalf() => Take(Quantity / 2);

    public Item[] OneByOne()
    {
      if (Infinite)
        return new StackableItem[] { this };
      
      var array = new Item[Quantity];

      var count = Quantity;
      // Slots 1 to count-1 get single clones, each taking one unit from this stack, so this
      // instance ends at quantity 1 and fills slot 0.
      for (var i = 1; i < count; i++)
      {
        array[i] = Take(1);
      }

      array[0] = this;

      return array;
    }

    public override ItemType ItemType => ItemType.StackableMisc;
    
    public override Item PerformAction()
    {
      if (Infinite || Consumable == false)
        return this;

      Quantity--;

      if (Quantity <= 0)
        return null;
        
      return this;
    }
    
    public override string ToString() => $"{base.ToString()} {Quantity}/{Max}";
  }
}
