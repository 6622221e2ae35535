/*
 * Builds the grid of an item container as a flat list of cells and links each cell to its four
 * orthogonal neighbours.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Gameplay.GridItemContainers;

namespace Assets.CodeBase.Data.Inventory
{
    /// <summary>
    /// Rows and Columns fix the grid size; Grid holds Rows*Columns cells and Items is the list of
    /// contained items, empty at creation.
    /// </summary>
    public class ContainerData
    {
        public int Rows;
        public int Columns;
        public List<GridCell> Grid;
        public List<Item> Items;

        public ContainerData(int rows, int cols)
        {
            Rows = rows;
            Columns = cols;

            Initialize();
        }

        private void Initialize()
        {
            Grid = new List<GridCell>();
            Items = new List<Item>();

            // Column-major fill: x is the outer loop, so all cells of column 0 come first, then
            // column 1, which is the order PosToGridIndex assumes.
            for (int xCoor = 0; xCoor < Columns; xCoor++)
            {
                for (int yCoor = 0; yCoor < Rows; yCoor++)
                {
                    var emptyCell = new GridCell
                    {
                        GridX = xCoor,
                        GridY = yCoor,
                    };
                    emptyCell.ClearItem();
                    Grid.Add(emptyCell);
                }
            }

            InitNeighbors();
        }

        /// <summary>
        /// Index of cell (x, y) in Grid under the column-major order; with 8 rows, cell (2, 3) is
        /// at 2*8+3 = 19.
        /// </summary>
        public int PosToGridIndex(int x, int y) =>
            x * Rows + y;

        /// <summary>
        /// Each lookup scans the whole list, so setup is quadratic in the cell count; cells on an
        /// edge get null for the missing side.
        /// </summary>
        private void InitNeighbors()
        {
            foreach (GridCell cell in Grid)
            {
                GridCell left = Grid.Find(x => x.GridX == cell.GridX - 1 && x.GridY == cell.GridY);
                GridCell down = Grid.Find(x => x.GridX == cell.GridX && x.GridY == cell.GridY - 1);
                GridCell right = Grid.Find(x => x.GridX == cell.GridX + 1 && x.GridY == cell.GridY);
                GridCell up = Grid.Find(x => x.GridX == cell.GridX && x.GridY == cell.GridY + 1);

                cell.Neighbors[0] = left; //Left
                cell.Neighbors[1] = down; //Down
                cell.Neighbors[2] = right; //Right
                cell.Neighbors[3] = up; //Up
            }
        }
    }
}
