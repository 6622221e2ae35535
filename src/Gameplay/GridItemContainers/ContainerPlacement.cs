/*
 * Holds an item's size in cells and its grid position, and turns that position into a Rect scaled
 * by the grid cell size.
 */
using System.Runtime.Serialization;
using Assets.CodeBase.Common;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Gameplay.GridItemContainers
{
    public class ContainerPlacement
    {
        [HideInInspector]
        public int GridX;
        [HideInInspector]
        public int GridY;

        private float _transformX;
        private float _transformY;

        [HideInInspector]
        public Rect Position;

        public int Width = 1;
        public int Height = 1;

        public ContainerPlacement(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public ContainerPlacement()
        {
            
        }

        /// <summary>
        /// Y is negated so rows run downward: with cell size s, cell (2, 3) gives a Rect at (2s,
        /// -3s) sized (Width*s, -Height*s). Width and Height are read here, so they must be set
        /// first.
        /// </summary>
        public void SetPos(int gridX, int gridY)
        {
            _transformX = gridX * GameplayConstants.GridCellSize;
            _transformY = -1 * gridY * GameplayConstants.GridCellSize;
            GridX = gridX;
            GridY = gridY;

            Position = new Rect(_transformX, _transformY, Width * GameplayConstants.GridCellSize, -1 * Height * GameplayConstants.GridCellSize);
        }

        /// <summary>
        /// Rebuilds Position and the private offsets from GridX and GridY once deserialization
        /// finishes.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            SetPos(GridX, GridY);
        }
    }
}
