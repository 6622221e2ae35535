/*
 * Asset that holds the idle, walk, block and disable clips for one doll part, made from the Create
 * menu.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation.Doll 
{
    [CreateAssetMenu(fileName = "clipSet", menuName = "Clipset")]
    public class ClipSet : ScriptableObject
    {
        public DollPart Part;
        public AnimationClip Idle;
        public AnimationClip Walking;
        public AnimationClip Blocking;
        public AnimationClip BlockingOut;
        public AnimationClip Disabling;
    }
}
