/*
 * Turns mouse-wheel input into ring switches on TooltipRings. Scroll deltas accumulate each frame
 * until their magnitude exceeds Speed, which acts as a threshold; then one step forward or back is
 * requested and the total resets.
 */
using UnityEngine;

namespace CodeBase.View.Core.Tooltip
{
  public class RingsScroll : MonoBehaviour
  {
    public TooltipRings TooltipRings;
    public float Speed = 0.7f;
    
    private float _delta = 0f;
     
    public void Update()
    {
      _delta += Input.mouseScrollDelta.y;

      if (Mathf.Abs(_delta) <= Speed)
        return;

      TooltipRings.TryShowNextRingBy(_delta > 0
        ? GetNextIndex(TooltipRings.ActiveRingIndex)
        : GetPreviousIndex(TooltipRings.ActiveRingIndex));

      // Resetting to zero drops any scroll beyond the threshold, so each crossing moves exactly
      // one ring.
      _delta = 0f;
    }

    private int GetNextIndex(int activeRingIndex)
    {
      // Steps forward with wraparound, skipping entries whose Item2 is null. With 4 rings and
      // active index 3 it tries 0, then 1 if 0 is empty. It returns the active index when no other
      // entry is filled. ItemRings must not be empty.
      int result = activeRingIndex; 
      do
      {
        result ++;
        if (result >= TooltipRings.ItemRings.Count)
          result = 0;
      } while (TooltipRings.ItemRings[result].Item2 == null
        && result != activeRingIndex);
      
      return result;
    }

    private int GetPreviousIndex(int activeRingIndex)
    {
      // Mirror of GetNextIndex: steps backward, wrapping from 0 to the last index, and skips null
      // entries the same way.
      int result = activeRingIndex;
      do
      {
        result --;
        if (result < 0)
          result = TooltipRings.ItemRings.Count - 1;
      } while (TooltipRings.ItemRings[result].Item2 == null
        && result != activeRingIndex);

      return result;    }
  }
}
