/*
 * Makes a SpriteFX draw onto a UI Image instead of a scene renderer. Color maps to the Image's
 * tint and draw order maps to the enclosing Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Components
{
    public class UIImageSpriteFx : SpriteFX
    {
        public Image Image;
        public Canvas Canvas;
        public bool IgnoreAutoResize;

        protected override void OnAwake()
        {
            base.OnAwake();
            if (!Image)
            {
                Image = GetComponent<Image>();
            }

            // Records the Image's starting sprite, after the Image has been found above, as the
            // effect's initial sprite.
            InitialSprite = Image.sprite;
            if (!Canvas)
            {
                // The search starts at this object itself before walking up its parents.
                Canvas = GetComponentInParent<Canvas>();
            }
        }

        public override Color Color
        {
            get { return Image.color; }
            set { Image.color = value; }
        }

        public override int Order
        {
            get { return Canvas.sortingOrder; }
            // Changes the sorting order of the whole Canvas, so every graphic under that Canvas
            // moves with it.
            set { Canvas.sortingOrder = value; }
        }

        public override void SetSprite(Sprite sprite)
        {
            Image.sprite = sprite;

            if (sprite != null && !IgnoreAutoResize)
            {
                // Extents are half sizes in world units, so doubling them gives the full size. A
                // 128×64 px sprite at 100 pixels per unit gives a sizeDelta of 1.28×0.64.
                Image.rectTransform.sizeDelta = new Vector2(sprite.bounds.extents.x * 2, sprite.bounds.extents.y * 2);
            }
        }
    }
}
