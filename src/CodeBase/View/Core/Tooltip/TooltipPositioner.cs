/*
 * Computes an on-screen anchor for a tooltip shown beside an existing one. It places the tooltip
 * horizontally on the side away from the mouse and keeps it vertically inside fixed half-screen
 * bounds. The offsets given to the constructor control the gap between the two tooltips and the
 * margin from the top and bottom edges.
 */
using Infrastructure.InputService;
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
  public class TooltipPositioner : ITooltipPositioner
  {
    private static float HalfScreenHeight => 360f;
    private static float HalfScreenWidth => 640f;
    private readonly InputService _inputService;
    private readonly Vector2 _compareOffset;
    private readonly Vector2 _screenOffset;

    public TooltipPositioner(InputService inputService, Vector2 compareOffset, Vector2 screenOffset)
    {
      _inputService = inputService;
      _compareOffset = compareOffset;
      _screenOffset = screenOffset;
    }

  /// <summary>
  /// calculates tooltip position with regard of its size and position of the screen
  /// </summary>
  public Vector2 CalculateTooltipPosition(Vector2 currentPosition, Vector2 currentSize, RectTransform tooltip)
    {
      float x = CalculatePositionX(currentPosition, currentSize, tooltip);
      float y = CalculatePositionY(currentPosition,tooltip);
      return new Vector2(x,y);
    }

    private float CalculatePositionX(Vector2 currentPosition, Vector2 currentSize, RectTransform tooltip)
    {
      // Moves the centre by half of each width plus the gap. For example, widths 400 and 300 with
      // a gap of 10 move it 360 from currentPosition.x.
      float tooltipCompOffsetX = currentSize.x / 2 + _compareOffset.x + tooltip.rect.width / 2;
      // When the mouse is on the left half of the screen the tooltip goes to the right, and
      // otherwise to the left.
      int tooltipPosition = IsLeftToRight() ? 1 : -1;
      return currentPosition.x + tooltipPosition * tooltipCompOffsetX;
    }

    private float CalculatePositionY(Vector2 currentPosition, RectTransform tooltip)
    {
      // tooltip center
      var currentYPosWithBottomOffset =
        currentPosition.y - tooltip.rect.height / 2 - _screenOffset.y;
      // If the bottom edge, including the margin, falls below -360, the tooltip is pushed up. For
      // example, y -300, height 200 and margin 20 give -420, so it moves up by 60 to -240.
      if (currentYPosWithBottomOffset < -HalfScreenHeight)
      {
        currentPosition.y += -HalfScreenHeight - currentYPosWithBottomOffset;
      }

      var currentYPosWithUpOffset =
        currentPosition.y + tooltip.rect.height / 2 + _screenOffset.y;
      // The same clamp for the top edge, applied after the bottom clamp, so the top edge wins when
      // the tooltip is taller than the space.
      if (currentYPosWithUpOffset > HalfScreenHeight)
      {
        currentPosition.y -= currentYPosWithUpOffset - HalfScreenHeight;
      }

      return currentPosition.y;
    }

    private bool IsLeftToRight()
    {
      return _inputService.MousePosition.x < Screen.width / 2f;
    }
  }
}
