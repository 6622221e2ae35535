/*
 * A single container cell that holds at most one item reference, shared by all cells that item
 * covers, plus an IsSuspect flag set from outside.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace Gameplay.GridItemContainers
{
    public class GridCell
    {
        public enum State
        {
            Normal = 1,
            Suspect = 2,
            Occupied = 3
        }

        public readonly GridCell[] Neighbors = new GridCell[4];
        public Item Item { get; private set; }

        public int GridX;
        public int GridY;
        public State CurrentState;

        public bool IsSuspect;

        public bool IsFree => Item == null;

        public void Update()
        {
            MonitorState();
        }

        public void PlaceItem(Item item)
        {
            Item = item;
        }

        public void ClearItem()
        {
            Item = null;
        }

        /// <summary>
        /// A free suspect cell shows Suspect, an occupied suspect cell shows Occupied, and any cell
        /// that is not suspect shows Normal. The state only follows changes when Update runs.
        /// </summary>
        private void MonitorState()
        {
            if (IsFree)
            {
                CurrentState = IsSuspect ? State.Suspect : State.Normal;
            }
            else
            {
                CurrentState = IsSuspect ? State.Occupied : State.Normal;
            }
        }
    }
}
