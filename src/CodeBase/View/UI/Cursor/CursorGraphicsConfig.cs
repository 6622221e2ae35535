/*
 * A ScriptableObject asset, created from the editor's asset menu, that holds one combat cursor
 * sprite and an array of active sprites.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.View.UI.Cursor
{
    [CreateAssetMenu(menuName = "Greedventory/Cursor Graphics",
        fileName = "cursorGraphicsConfig")]
    public class CursorGraphicsConfig : SerializedScriptableObject
    {
        public Sprite CombatSprite;
        public Sprite[] ActiveSprites;
    }
}
