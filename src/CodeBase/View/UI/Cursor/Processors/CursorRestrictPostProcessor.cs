/*
 * A scene component that registers itself with the cursor as a post-processor when injected and
 * unregisters on destroy. Each PostProcess call adjusts the native and custom cursor data for a
 * screen position. It does nothing while the custom cursor is close to that position.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using View.UI.Cursor;
using View.UI.Cursor.Processors;
using Zenject;

namespace CodeBase.View.UI.Cursor.Processors
{
    public class CursorRestrictPostProcessor : MonoBehaviour, ICursorPostProcessor
    {
        public Texture2D NoneCursor;
        public float NoneCursorThreshold = 20f;
        public Vector2 CursorHotspot = new Vector2(16f, 16f);
        public Sprite CombatSprite;
        private Assets.CodeBase.View.UI.Cursor _cursor;

        [Inject]
        private void Construct(Assets.CodeBase.View.UI.Cursor cursor)
        {
            _cursor = cursor;
            _cursor.RegisterPostProcessor(this);
        }

        public void PostProcess(
            NativeCursorData nativeCursorData,
            CustomCursorData cursorData,
            Vector3 screenPosition
        )
        {
            // Distance is measured on X and Y only; with the default threshold of 20, a custom
            // cursor 12 pixels from the pointer returns here unchanged.
            if ((cursorData.ScreenPosition.XY() - screenPosition.XY()).magnitude < NoneCursorThreshold)
            {
                return;
            }

            var screenRect = new Rect(0, 0, Screen.width, Screen.height);

            // Either the native cursor is already visible or the pointer is off screen, so a
            // hidden custom cursor is shown with the combat sprite at double scale.
            if (nativeCursorData.Visibility || !screenRect.Contains(screenPosition))
            {
                if (!cursorData.Visibility)
                {
                    cursorData.Sprite = CombatSprite;
                    cursorData.Scale = new Vector3(2, 2, 1);
                    cursorData.Visibility = true;
                }
            }
            else
            {
                // Here the native cursor is hidden and inside the screen, so it gets the
                // NoneCursor texture and hotspot before being shown below.
                nativeCursorData.Texture = NoneCursor;
                nativeCursorData.Hotspot = CursorHotspot;
            }

            // Reached from both branches, so once past the threshold the native cursor always ends
            // visible.
            nativeCursorData.Visibility = true;
        }

        private void OnDestroy()
        {
            _cursor.UnRegisterPostProcessor(this);
        }
    }
}
