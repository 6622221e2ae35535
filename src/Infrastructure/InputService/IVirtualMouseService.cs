/*
 * Updates the virtual mouse position from a Vector2, warps the cursor, and reads back the current
 * position.
 */
using UnityEngine;

namespace Infrastructure.InputService
{
    public interface IVirtualMouseService
    {
        void UpdateVirtualMousePosition(Vector2 with);
        void WarpCursor(Vector2 to);
        Vector2 CurrentVirtualMousePosition();
    }
}
