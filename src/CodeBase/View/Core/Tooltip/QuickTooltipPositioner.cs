/*
 * Places a comparison tooltip beside an element at currentPosition with size currentSize.
 * Vertically, the tooltip sits just above or below the element, on the side away from the screen
 * half that holds the mouse. Horizontally, it keeps the element's x but shifts left when its right
 * edge plus the screen offset would pass 640. Only the right edge is checked.
 */
using Infrastructure.InputService;
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
  public class QuickTooltipPositioner : ITooltipPositioner
  {
    private static float HalfScreenHeight => 360f;
    private static float HalfScreenWidth => 640f;

    private readonly InputService _inputService;
    private readonly Vector2 _compareOffset;
    private readonly Vector2 _screenOffset;


    public QuickTooltipPositioner(InputService inputService, Vector2 compareOffset, Vector2 screenOffset)
    {
        _inputService = inputService;
        _compareOffset = compareOffset;
        _screenOffset = screenOffset;
    }

    public Vector2 CalculateTooltipPosition(Vector2 currentPosition, Vector2 currentSize, RectTransform tooltip)
    {
      float yPos = CalculatePositionY(currentPosition, currentSize, tooltip);
      float xPos = CalculatePositionX(currentPosition, tooltip);
      return new Vector2(xPos, yPos);
    }

    private float CalculatePositionX(Vector2 currentPosition, RectTransform tooltip)
    {
      // Example: x 500, width 400 and offset 20 give a right edge of 720, which is 80 past 640, so
      // x becomes 420.
      float tooltipRight = currentPosition.x + tooltip.rect.width / 2f + _screenOffset.x;
      if (tooltipRight > HalfScreenWidth)
        currentPosition.x += HalfScreenWidth - tooltipRight;
      return currentPosition.x;
    }

    private float CalculatePositionY(Vector2 currentPosition, Vector2 currentSize, RectTransform tooltip)
    {
      // The gap is half the element height plus the compare offset plus half the tooltip height.
      // For example, heights 100 and 200 with offset 10 move the tooltip by 160.
      float compareOffsetY = currentSize.y / 2f + _compareOffset.y + tooltip.rect.height / 2f;
      return currentPosition.y + (IsTopToDown() ? -1 : 1) * compareOffsetY;
    }

    /// <summary>
    /// Compares the mouse pixel position with half of Screen.height; a mouse in the upper half puts
    /// the tooltip below.
    /// </summary>
    private bool IsTopToDown() => _inputService.MousePosition.y > Screen.height / 2f;
  }
}
