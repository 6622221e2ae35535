/*
 * Computes a tooltip's position from its current position, size and RectTransform.
 */
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
    public interface ITooltipPositioner
    {
        Vector2 CalculateTooltipPosition(Vector2 currentPosition, Vector2 currentSize, RectTransform tooltip);
    }
}
