/*
 * Caches shader property IDs, looked up once through Shader.PropertyToID, and holds the matching
 * keyword names for the left-to-right and to-top effects.
 */
using UnityEngine;

namespace Gameplay.Bosses.Midgets
{
    public class MaterialConstants
    {
        public static readonly int ToTop = Shader.PropertyToID("_ToTop");
        public static readonly int LeftToRight = Shader.PropertyToID("_LeftToRight");
        
        public const string LeftToRightKeyword = "LEFT_TO_RIGHT";
        public const string ToTopKeyword = "TO_TOP";
    }
}
