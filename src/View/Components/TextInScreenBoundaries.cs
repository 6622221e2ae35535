/*
 * Keeps a TextMeshPro label readable and inside the UI camera's horizontal view every frame, after
 * other scripts have moved it. LateUpdate first undoes any mirroring inherited from parents. It
 * then recenters the label on its parent and shifts it in world space by however far its padded
 * text bounds overflow the left or right viewport edge.
 */
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using TMPro;
using UnityEngine;

namespace View.Components
{
    public class TextInScreenBoundaries : MonoBehaviour
    {
        public TextMeshProUGUI UIText;
        public float PaddingUnits = 0.3f;

        private void LateUpdate()
        {
            KeepStraightForward();
            FitInBoundaries();
        }

        private void KeepStraightForward()
        {
            if (transform.lossyScale.x < 0)
            {
                // A negative world x scale means a parent mirrors the label; negating the local x
                // makes the world scale positive again.
                transform.localScale = transform.localScale.X(-transform.localScale.x);
            }
        }

        private void FitInBoundaries()
        {
            transform.localPosition = transform.localPosition.X(0f);
            Vector3 position = transform.position;
            float textWidth = UIText.textBounds.size.x * transform.lossyScale.x;
            // Example: the view spans x -5..5, the text is 4 wide at x=4 and padding is 0.3. The
            // right edge 6.3 gives a shift of -1.3 and the left edge 1.7 gives 0, so the label
            // moves to x=2.7.
            float shift = FitLeftBound(position.x - textWidth / 2 - PaddingUnits) +
                          FitRightBound(position.x + textWidth / 2 + PaddingUnits);
            transform.position = transform.position.AddX(shift);
        }

        private float FitLeftBound(float leftX)
        {
            var v = Assets.CodeBase.Common.Game.Camera.UICamera.ViewportToWorldPoint(Vector3.zero);
            if (leftX >= v.x) return 0;
            return v.x - leftX;
        }
        
        private float FitRightBound(float rightX)
        {
            var v = Assets.CodeBase.Common.Game.Camera.UICamera.ViewportToWorldPoint(Vector3.one);
            if (v.x >= rightX) return 0;
            return v.x - rightX;
        }
    }
}
