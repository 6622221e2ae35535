/*
 * Shows the targeting sprite at double scale, with the enchant effect hidden, whenever a targeting
 * selection or targeting item is set. Its default priority of 100 is the highest among these
 * processors, so the comparer sorts it first.
 */
using Assets.CodeBase.View.Core.Selection;
using UnityEngine;

namespace View.UI.Cursor.Processors
{
    public class CursorTargetingProcessor : MonoBehaviour, ICursorProcessor
    {
        public int PriorityValue = 100;
        public Sprite Targeting;

        public bool Process(NativeCursorData nativeCursorData, CustomCursorData cursorData)
        {
            if (Selected.Targeting == null && Selected.TargetingItem == null)
                return false;
            
            nativeCursorData.Visibility = false;
            cursorData.Visibility = true;
            cursorData.Scale = new Vector3(2, 2, 1);
            cursorData.Sprite = Targeting;
            cursorData.EnchantVisibility = false;
            return true;
        }

        public int Priority => PriorityValue;
    }
}
