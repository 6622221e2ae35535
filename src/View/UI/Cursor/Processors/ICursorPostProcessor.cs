/*
 * Adjusts cursor data after processing, given the cursor's screen position.
 */
using UnityEngine;

namespace View.UI.Cursor.Processors
{
  public interface ICursorPostProcessor
  {
    void PostProcess(NativeCursorData nativeCursorData, CustomCursorData cursorData, Vector3 screenPosition);
  }
}
