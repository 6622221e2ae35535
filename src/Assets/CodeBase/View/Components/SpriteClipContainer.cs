/*
 * An asset that holds a sequence of sprite frames and the frames-per-second rate for playing them.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
    [CreateAssetMenu(fileName = "spriteclip")]
    public class SpriteClipContainer : ScriptableObject
    {
        public Sprite[] SpriteFrames;
        public int FPS = 10;
    }
}
