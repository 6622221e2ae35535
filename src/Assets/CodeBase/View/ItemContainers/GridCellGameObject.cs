/*
 * Draws one cell of a container grid as a 40x40 UI square placed from its GridCell coordinates.
 * Each frame it mirrors the cell's state into the suspect and occupied overlays and shows the item
 * image while the cell is not free. After that it resets and recomputes Cell.IsSuspect by checking
 * whether the selected item's footprint, centered on the mouse, covers this cell.
 */
using Gameplay.GridItemContainers;
using UnityEngine;
using UnityEngine.UI;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using Selected = Assets.CodeBase.View.Core.Selection.Selected;

namespace Assets.CodeBase.View.ItemContainers
{
    public class GridCellGameObject : ControllerBase
    {
        public Image Image;
        public Image ItemImage;
        public Image SuspectImage;
        public Image OccupiedImage;
        public RectTransform Transform;

        private RectTransform _parentTransform;

        public GridCell Cell { get; private set; }

        public float TransformX
        {
            get => Transform.anchoredPosition.x;
            set => Transform.anchoredPosition = new Vector2(value, Transform.anchoredPosition.y);
        }

        public float TransformY
        {
            get => Transform.anchoredPosition.y;
            set => Transform.anchoredPosition = new Vector2(Transform.anchoredPosition.x, value);
        }

        public void Init(GridCell cell, RectTransform containerTransform)
        {
            Cell = cell;
            _parentTransform = containerTransform;
            // Grid units become pixels, with y negated because UI y grows upward. Cell (2,3) lands
            // at (80,-120).
            TransformX = cell.GridX * 40;
            TransformY = -1 * cell.GridY * 40;
            Transform.sizeDelta = new Vector2(40, 40);
            // Clearing the model cell here means occupancy must be restored afterwards, which
            // ContainerModel.SyncGridWithItems does.
            Cell.ClearItem();
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            Image = GetComponent<Image>();
            Transform = GetComponent<RectTransform>();
            Transform.sizeDelta = new Vector2(40, 40);
            // Both overlays start hidden until the first Update sets them from the cell state.
            SuspectImage.gameObject.SetActive(false);
            OccupiedImage.gameObject.SetActive(false);
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            if (Cell == null)
                return;
            // Resetting on disable keeps a hidden grid from leaving its cell flagged as suspect.
            Cell.IsSuspect = false;
        }

        public override void Update()
        {
            if (Cell == null)
                return;

            Cell.Update();

            switch (Cell.CurrentState)
            {
                case GridCell.State.Normal:
                    SuspectImage.gameObject.SetActive(false);
                    OccupiedImage.gameObject.SetActive(false);
                    break;
                case GridCell.State.Suspect:
                    SuspectImage.gameObject.SetActive(true);
                    OccupiedImage.gameObject.SetActive(false);
                    break;
                case GridCell.State.Occupied:
                    SuspectImage.gameObject.SetActive(false);
                    OccupiedImage.gameObject.SetActive(true);
                    break;
            }

            ItemImage.gameObject.SetActive(!Cell.IsFree);

            MonitorSuspect();
        }

        private void MonitorSuspect()
        {
            // Reset every frame. It stays false while nothing is selected.
            Cell.IsSuspect = false;
            if (Selected.Item == null)
                return;
            // The mouse position is measured against the container's RectTransform, the same space
            // the cell's anchored position uses.
            Vector2 mouse = _parentTransform.MousePos();
            float posX = mouse.x;
            float posY = mouse.y;


            float itemSizeX = 40f;
            float itemSizeY = 40f;
            float sumItemSizeX = Selected.Item.ContainerPlacement.Width * itemSizeX;
            float sumItemSizeY = Selected.Item.ContainerPlacement.Height * itemSizeY;

            float offsetX = 0.5f;
            float offsetY = -0.5f;


            // Finds the footprint's top-left corner, shifted half a cell right and down. A 2x1
            // item with the mouse at (100,-100) gives sums (80,40) and a start of (80,-100).
            float startItemPosX = posX - sumItemSizeX / 2.0f + offsetX * itemSizeX;
            float startItemPosY = posY + sumItemSizeY / 2.0f + offsetY * itemSizeY;

            float itemPosX = startItemPosX;
            float itemPosY = startItemPosY;

            float x = TransformX + itemSizeX;
            float y = TransformY - itemSizeY;
            // X matches when TransformX is in (startX-40, startX+sumX-40], and y matches when
            // TransformY is in [startY-sumY+40, startY+40). In the 2x1 example, the cells at
            // (80,-80) and (120,-80) become suspect.
            bool intersectionX = x > itemPosX
                                 && TransformX <= itemPosX + sumItemSizeX - itemSizeX;

            bool intersectionY = y < itemPosY
                                 && TransformY >= itemPosY - sumItemSizeY + itemSizeY;

            if (intersectionX && intersectionY)
                Cell.IsSuspect = true;
        }
    }
}
