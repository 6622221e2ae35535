/*
 * While the pointer is over a lock, shows the door pointer sprite at double scale with the system
 * cursor and enchant effect hidden. Otherwise it returns false and leaves the data untouched.
 * Default priority is 90.
 */
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;

namespace View.UI.Cursor.Processors
{
    public class DoorCursorProcessor : MonoBehaviour, ICursorProcessor
    {
        public int PriorityValue = 90;
        public Sprite DoorPointer;

        public bool Process(NativeCursorData nativeCursorData, CustomCursorData cursorData)
        {
            if (!Lock.HasPointerOver) 
                return false;
            
            nativeCursorData.Visibility = false;
            cursorData.Scale = new Vector3(2, 2, 1);
            cursorData.Visibility = true;
            cursorData.Sprite = DoorPointer;
            cursorData.EnchantVisibility = false;
            return true;
        }

        public int Priority => PriorityValue;
    }
}
